/*
 * Drives one round of play on a 4-by-7 board of house cells. Start picks the level's bird types,
 * resets the shared singletons, builds the cells and launches a self-restarting spawn coroutine.
 * Each cycle places a bird on the cell RandomPosBird returns and refreshes the attack highlights;
 * on -1 it ends the game if no group of three or more birds exists. A mouse press and release over
 * a bird is read as a swipe, handed to MoveBird, and followed by the same highlight refresh
 * through DelegateBFS.GetComposite.
 */
using Assets.Scripts;
using Assets.Scripts.Title;
using Assets.Scripts.AI;
using Assets.Scripts.ManagerBirdVsZombie;
using Assets.Scripts.MoveBird;
using Assets.Scripts.PosBird;
using Assets.Scripts.Sound;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Level;

public class BoardManager : MonoBehaviour
{
	/// <summary>
	/// Speed Level
	/// </summary>
	public static bool changeSpeed = false;
	/// <summary>
	/// Seconds between spawn cycles; starts at TIME_REPEAT_SPAWN_BIRD and drops by 0.1 each time
	/// changeSpeed is consumed.
	/// </summary>
	private float speedCurrent;
	/// <summary>
	/// House Bird
	/// </summary>
	public GameObject houseBird;
	/// <summary>
	/// Static so EffectAttack can reach the cells; the index is y * NUMBER_HOUSE_BIRD_HOR + x.
	/// </summary>
	public static GameObject[] lsHouseBird;
	private float heightHouseBird;
	private float widthHouseBird;

	public GameObject background;
	private SpriteRenderer backgroundSprite;
	public Sprite[] backgrounds;

	private Vector2 fingerStartPos = Vector2.zero;

	private int xBirdTouch, yBirdTouch;

	private MoveBird moveBird;
	
	/// <summary>
	/// Pos Bird
	/// </summary>
	private SingletonPosBird singletonPosBird;

	/// <summary>
	/// Manager Bird Vs Zombie
	/// </summary>
	public GameObject spawnBird;
	private SingletonManagerBird singletonManagerBird;
	private FactorySpawnBird factorySpawnBird;

	/// <summary>
	/// AI
	/// </summary>
	private List<List<Bird>> listOfListBird;
	private EffectAttack effectAttack;
	private DelegateBFS delegateBFS;

	/// <summary>
	/// While true, spawn cycles skip both placing a bird and the game-over check, but keep their
	/// timing.
	/// </summary>
	public static bool isAttacking;

	/// <summary>
	/// Sound
	/// </summary>
	SingletonSound singletonSound;

	public static readonly int NUMBER_HOUSE_BIRD_HOR = 4;
	public static readonly int NUMBER_HOUSE_BIRD_VER = 7;
	private static readonly float DISTANCE_HOUSE_BIRD_HOR = 0.3f;
	private static readonly float DISTANCE_HOUSE_BIRD_VER = 0.1f;
	private static readonly float TIME_REPEAT_SPAWN_BIRD = 2.6f;

    // Level
    private ManagerLevel managerLevel;
    private int levelSelect;

    /// <summary>
    /// Random bird
    /// </summary>
    private List<int> typeBirds;

    private GameOver gameover;
    public GameObject timeLive;

	void Start () {
        
        managerLevel = ManagerLevel.GetInstance();
        levelSelect = managerLevel.GetLevelSelect();
        typeBirds = new List<int>();
        // One, two or three distinct types for levelSelect up to 4, 5 to 9 and 10 to 14; the
        // default -1 counts as under 5. Types are added one call at a time because RandomBird
        // rejects any type already in typeBirds.
        if (levelSelect < 5)
        {
            typeBirds.Add(RandomBird());
        }
        else if (levelSelect < 10)
        {
            typeBirds.Add(RandomBird());
            typeBirds.Add(RandomBird());
        }
        else if (levelSelect < 15)
        {
            typeBirds.Add(RandomBird());
            typeBirds.Add(RandomBird());
            typeBirds.Add(RandomBird());
        }

		isAttacking = false;

		/// Speed
		changeSpeed = false;
		speedCurrent = TIME_REPEAT_SPAWN_BIRD;

		singletonSound = SingletonSound.GetInstance();

		/// Manager bird
		singletonManagerBird = SingletonManagerBird.GetInstance();
		singletonManagerBird.ResetLevel();

		moveBird = new MoveBird();
		effectAttack = new EffectAttack();
		delegateBFS = DelegateBFS.GetInstance();

		singletonPosBird = SingletonPosBird.GetInstance();
		singletonPosBird.ResetPosBird();

		factorySpawnBird = spawnBird.GetComponent<FactorySpawnBird>();

		backgroundSprite = background.gameObject.GetComponent<SpriteRenderer>();

		RandomBackground();

		// The cells must exist before SpawnBird runs, since its first cycle indexes lsHouseBird.
		AddFloor();
		StartCoroutine(SpawnBird());
	}

	void Update () {
		if (Input.GetMouseButtonDown(0))
		{
			fingerStartPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		}
		if (Input.GetMouseButtonUp(0))
		{
			GetInput();
		}
	}

	bool GetInput () {
		Vector2 fingerEndPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Kiem tra xem co dang click vao Character Bird
		Collider2D colliderObject = Physics2D.OverlapPoint(fingerStartPos);
		// Needs a collider under the press point and a drag longer than DISTANCE_HOUSE_BIRD_HOR
		// (0.3 world units), so plain taps are ignored.
		if (colliderObject && Vector2.Distance(fingerStartPos, fingerEndPos) > DISTANCE_HOUSE_BIRD_HOR) {

			int id;
			// Birds are named by their cell index, e.g. "13" gives x=1, y=3; cell objects named
			// "hb..." fail to parse, and the previous touch coordinates stay.
			if (int.TryParse(colliderObject.name, out id)) {
				xBirdTouch = id % NUMBER_HOUSE_BIRD_HOR;
				yBirdTouch = id / NUMBER_HOUSE_BIRD_HOR;
            }
			int direction = -1;
			// Start minus end: a drag to the right makes dirX negative, giving 0. The larger axis
			// decides, so a tie goes to vertical.
			float dirX = fingerStartPos.x - fingerEndPos.x;
			float dirY = fingerStartPos.y - fingerEndPos.y;
			// tinh huong vuot
			if (Mathf.Abs(dirX) > Mathf.Abs(dirY)) {
				direction = (dirX < 0) ? 0 : 2; // right : left
			}
			else {
				direction = (dirY < 0) ? 1 : 3; // up : down
			}
			// Sound: Move 
			singletonSound.SoundMove();
			MoveByArrow(direction);
        }
		return false;
	}

	/// <summary>
	/// Every direction applies its move, clears all highlights and recomputes the groups before
	/// lighting them again.
	/// </summary>
	void MoveByArrow (int direction) {
		switch (direction) {
			case 0:
				moveBird.CheckMoveBird(new MoveBirdRight(xBirdTouch, yBirdTouch), fingerStartPos);
				effectAttack.TurnOff();
				listOfListBird = delegateBFS.GetComposite();
				effectAttack.TurnOn(listOfListBird);
				break;
			case 1:
				moveBird.CheckMoveBird(new MoveBirdUp(xBirdTouch, yBirdTouch), fingerStartPos);
				effectAttack.TurnOff();
				listOfListBird = delegateBFS.GetComposite();
				effectAttack.TurnOn(listOfListBird);
				break;
			case 2:
				moveBird.CheckMoveBird(new MoveBirdLeft(xBirdTouch, yBirdTouch), fingerStartPos);
				effectAttack.TurnOff();
				listOfListBird = delegateBFS.GetComposite();
				effectAttack.TurnOn(listOfListBird);
				break;
			case 3:
				moveBird.CheckMoveBird(new MoveBirdDown(xBirdTouch, yBirdTouch), fingerStartPos);
				effectAttack.TurnOff();
				listOfListBird = delegateBFS.GetComposite();
				effectAttack.TurnOn(listOfListBird);
				break;
			default: break;
		}
	}

	void FixedUpdate () {
		moveBird.Move();
	}

	IEnumerator SpawnBird () {
        // Kiem tra Zombie co dang tan cong hay khong
		if (!isAttacking) {
			int pos = singletonPosBird.RandomPosBird();
			if (pos != -1)
			{
                // Get bird type
                int ranTypeBird = Random.Range(0, typeBirds.Count);
				GameObject bird = factorySpawnBird.SpawnBird(typeBirds[ranTypeBird]);
				bird.transform.parent = transform;
				bird.transform.position = lsHouseBird[pos].transform.position + new Vector3(0, 0.2f, 0);
				// The numeric name is what GetInput and ZombieMono parse to recognise a bird.
				bird.name = pos + string.Empty;
				// The last argument is the index into typeBirds, not the type value itself.
				Bird spawnBird = new Bird(bird, pos % NUMBER_HOUSE_BIRD_HOR, pos / NUMBER_HOUSE_BIRD_HOR, ranTypeBird);
				singletonManagerBird.AddBird(spawnBird);

				effectAttack.TurnOff();
				effectAttack.TurnOn(delegateBFS.GetComposite());
            }
			else
			{
				// No group of three or more means no bird can attack, and the round ends.
				bool isGameOver = effectAttack.CheckHaveBirdAttack(delegateBFS.GetComposite());
				if (!isGameOver)
				{
					gameover = timeLive.GetComponent<GameOver>();
					gameover.EndGame();
				}
			}
		}
		ChangeSpeed();
		yield return new WaitForSeconds(speedCurrent);
		// Each cycle starts a fresh coroutine after the wait instead of looping.
		StartCoroutine(SpawnBird());
	}

	void AddFloor () {
		lsHouseBird = new GameObject[NUMBER_HOUSE_BIRD_VER * NUMBER_HOUSE_BIRD_HOR];
		heightHouseBird = houseBird.GetComponent<Renderer>().bounds.size.y;
		widthHouseBird = houseBird.GetComponent<Renderer>().bounds.size.x;
		for (int i = 0; i < NUMBER_HOUSE_BIRD_VER; i++) {
			for (int j = 0; j < NUMBER_HOUSE_BIRD_HOR; j++) {
				int index = i * NUMBER_HOUSE_BIRD_HOR + j;
				lsHouseBird[index] = Instantiate(houseBird);
				lsHouseBird[index].transform.parent = transform;
				// Cells are spaced by their own renderer size plus the gaps and offset by this
				// object's position; e.g. row 1, column 2 is index 6.
				lsHouseBird[index].transform.position = new Vector3(j * (widthHouseBird + DISTANCE_HOUSE_BIRD_HOR), i * (heightHouseBird + DISTANCE_HOUSE_BIRD_VER), 0);
				lsHouseBird[index].transform.position += transform.position;
				lsHouseBird[index].name = "hb" + index;
			}
		}
	}

	void RandomBackground () {
		// Integer Random.Range excludes 4, so backgrounds needs at least four sprites.
		int ranBackground = Random.Range(0, 4);
		backgroundSprite.sprite = backgrounds[ranBackground];
	}

    /// <summary>
    /// Random bird
    /// </summary>
    /// <returns></returns>
    int RandomBird()
    {
        int type = 0;
        while (true)
        {
            bool check = false;
            // Draws 0..5 until a type not yet chosen comes up; with at most three chosen, a free
            // value always remains.
            type = Random.Range(0, 6);
            for (int i = 0; i < typeBirds.Count; i++)
            {
                if (type == typeBirds[i])
                {
                    check = true;
                    break;
                }
            }
            if (!check)
            {
                break;
            }
        }
        return type;
    }

	void ChangeSpeed () {
		// The static flag is consumed once, so each setting shortens the wait by 0.1 s a single
		// time.
		if (changeSpeed) {
			speedCurrent -= 0.1f;
			changeSpeed = false;
		}
	}
}
