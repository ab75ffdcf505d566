/*
 * Shows a paged online leaderboard: it downloads one XML page of ranked players, parses each entry
 * into an InfoPlayer and spawns a row per entry under the Content panel, where each row's fill
 * animation finishes before its rank, name and score are written. Start hides the paging buttons
 * and calls ReadData, which builds the request URLs and loads page 1. Awake wires the retry, next
 * and previous buttons to reload pages through GetData. GetData also requests this device's own
 * score, keyed by the device's unique identifier. SearchStage steps from a saved page, one request
 * at a time, until a page holds this device's entry. UpHighScore submits the saved best score.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using UnityEngine.UI;

namespace Assets.Scripts.Level
{
    public class HighScore : MonoBehaviour
    {

        /// <summary>
        /// Assigned in Awake, so it refers to the most recently awakened leaderboard.
        /// </summary>
        public static HighScore Instance = null;
        public RectTransform Content;
        public GameObject ItemPlayer;
        public GameObject ButtonLoad;
        /// <summary>
        /// Leaderboard URL ending in "page=", so a page number is appended to it; it stays unset
        /// until ReadData runs from Start.
        /// </summary>
        string StrURL;
        /// <summary>
        /// Own-score URL; the device identifier in mark is appended to it.
        /// </summary>
        string url_myscore;
        /// <summary>
        /// Device unique identifier, used both to query this device's score and to recognise its
        /// row in GetMyProfile.
        /// </summary>
        string mark;

        public Button btnNext;
        public Button btnPrev;

        /// <summary>
        /// Total entries reported by the server; countpage is that total split into pages of 30.
        /// </summary>
        public int count = 0;
        public int countpage = 0;
        public int myscore = 0;
        /// <summary>
        /// 1-based current page; ShowData overwrites it from the first row's Pos.
        /// </summary>
        public int page = 0;
        /// <summary>
        /// Page being probed by GetMyProfile; it moves by one per request.
        /// </summary>
        public int searchpage = 0;
        /// <summary>
        /// Row layout: the first row sits 40 units down and each further row is 60 units lower.
        /// </summary>
        float pos_y = -40;
        float dis_y = 60;
        /// <summary>
        /// Search direction, set only when the probed page equals the saved page; true moves to
        /// lower page numbers.
        /// </summary>
        bool searchLeft;
        public Text message;
        List<InfoPlayer> ListPlayer = new List<InfoPlayer>();

        public Sprite title1;//TOP 1
        public Sprite title2;//TOP 2
        public Sprite title3;//TOP 3


        /// <summary>
        /// Set up here rather than in Start so that Instance and mark exist before any other
        /// script's Start runs.
        /// </summary>
        private void Awake()
        {
            Instance = this;
            message.text = string.Empty;
            mark = SystemInfo.deviceUniqueIdentifier;
            page = 1;
            // Retry button, shown after a failed request, reloads the current page.
            ButtonLoad.GetComponent<Button>().onClick.AddListener(() =>
            {
                StartCoroutine(GetData(StrURL + page));
            });
            btnNext.onClick.AddListener(() =>
            {
                GoToPage(1);
            });
            btnPrev.onClick.AddListener(() =>
            {
                GoToPage(-1);
            });
        }

        // Use this for initialization
        void Start()
        {
            // These stay hidden until the last row of a page finishes animating in finish.
            btnNext.gameObject.SetActive(false);
            btnPrev.gameObject.SetActive(false);

            ReadData();
        }

        void LoadPage1()
        {
            StartCoroutine(GetData(StrURL + 1));
        }

        /// <summary>
        /// Expects the response body to be a plain integer and parses it into myscore; on error it
        /// shows the connection message and reveals the retry button.
        /// </summary>
        IEnumerator GetMyScore(string Url)
        {
            WWW www = new WWW(Url);
            yield return www;
            if (www.error != null)
            {
                message.text = "Internet connection problems! Please check again!";

                ButtonLoad.SetActive(true);
            }
            else
            {
                string str_score = www.text;
                myscore = int.Parse(str_score);
            }
        }
        /// <summary>
        /// Shows "Loading...", waits for the page request and, on success, hides retry, reads the
        /// total, starts the own-score request and renders the parsed rows through ShowData.
        /// </summary>
        IEnumerator GetData(string Url)
        {
            message.text = "Loading...";

            WWW www = new WWW(Url);
            yield return www;

            if (www.error != null)
            {
                message.text = "Internet connection problems! Please check again!";

                ButtonLoad.SetActive(true);
            }
            else
            {
                ButtonLoad.SetActive(false);
                XDocument doc = XDocument.Parse(www.text);

                // Takes the count attribute of the first "results" element.
                string str_count = doc.Descendants("results").Select(x => x.Attribute("count").Value).ToList()[0];
                count = int.Parse(str_count);
                // Ceiling division into pages of 30: count 61 gives (61+29)/30 = 3 pages, count 30
                // gives 1, count 0 gives 0.
                countpage = (count + 29) / 30;
                
                // Started as a separate coroutine, so the rows below are built without waiting for
                // this score.
                StartCoroutine(GetMyScore(url_myscore + mark));
                
                // Each "items" element becomes one InfoPlayer, with all fields kept as strings.
                ListPlayer = doc.Descendants("items")
                                    .Select(x => new InfoPlayer()
                                    {
                                        Id = x.Element("id").Value,
                                        Name = x.Element("name").Value,
                                        Score = x.Element("score").Value,
                                        Email = x.Element("email").Value,
                                        Mark = x.Element("mark").Value,
                                        Pos = x.Element("pos").Value
                                    }).ToList();

                message.text = string.Empty;
                ShowData();
            }
        }

        IEnumerator GetMyProfile()
        {
            message.text = string.Format("Searching...({0})", searchpage);

            // Pages 0 through countpage are accepted; beyond that the search ends with "Not
            // Found!" and page 1 is reloaded.
            if (searchpage > countpage || searchpage < 0)
            {
                message.text = "Not Found!";
                LoadPage1();
                yield return 0;
            }
            else
            {
                ButtonLoad.SetActive(false);
                print(searchpage);
                WWW www = new WWW(StrURL + searchpage);
                yield return www;

                if (www.error != null)
                {
                    message.text = "Internet connection problems! Please check again!";

                    ButtonLoad.SetActive(true);
                }
                else
                {
                    message.text = string.Empty;
                    XDocument doc = XDocument.Parse(www.text);
                    // On the page saved as the player's page, the page's first score is compared
                    // with the saved best score to pick a direction: greater sets searchLeft,
                    // otherwise the search moves to higher pages.
                    if (PlayerPrefs.GetInt(Global._pf_my_page) == searchpage)
                    {
                        string str_score = doc.Descendants("items").Select(x => x.Element("score").Value).Take(1).ToArray()[0];
                        int score = int.Parse(str_score);
                        if (score > PlayerPrefs.GetInt(Global._pf_max_score))
                        {
                            searchLeft = true;
                        }
                        else
                        {
                            searchLeft = false;
                        }
                    }

                    // Keeps only rows whose mark equals this device's identifier.
                    List<InfoPlayer> item = doc.Descendants("items").Where(x => x.Element("mark").Value == mark).Select(x => new InfoPlayer()
                    {
                        Id = x.Element("id").Value,
                        Name = x.Element("name").Value,
                        Score = x.Element("score").Value,
                        Email = x.Element("email").Value,
                        Mark = x.Element("mark").Value,
                        Pos = x.Element("pos").Value
                    }).ToList();
                    // A match makes the probed page current and renders all of its rows.
                    if (item.Count > 0)
                    {
                        page = searchpage;
                        ListPlayer.Clear();
                        ListPlayer = doc.Descendants("items")
                                    .Select(x => new InfoPlayer()
                                    {
                                        Id = x.Element("id").Value,
                                        Name = x.Element("name").Value,
                                        Score = x.Element("score").Value,
                                        Email = x.Element("email").Value,
                                        Mark = x.Element("mark").Value,
                                        Pos = x.Element("pos").Value
                                    }).ToList();

                        ShowData();
                    }
                    else
                    {
                            // No match: the search steps one page in the chosen direction and a
                            // new coroutine issues the next request.
                            if (searchLeft)
                                searchpage -= 1;
                            else
                                searchpage += 1;
                            StartCoroutine(GetMyProfile());
                    }
                }
            }
        }

        /// <summary>
        /// Starts the search from the saved page if one exists, otherwise from page 1.
        /// </summary>
        internal void SearchStage()
        {
            searchpage = 1;
            if (PlayerPrefs.HasKey(Global._pf_my_page))
            {
                searchpage = PlayerPrefs.GetInt(Global._pf_my_page);
            }
            StartCoroutine(GetMyProfile());
        }

        /// <summary>
        /// 0 jumps to page 1, -1 goes back, 1 goes forward, and any other value reloads the current
        /// page; the existing rows are removed before the fetch.
        /// </summary>
        internal void GoToPage(int value)
        {
            btnNext.gameObject.SetActive(false);
            btnPrev.gameObject.SetActive(false);
            switch (value)
            {
                case 0: page = 1; break;
                case -1: page--; break;
                case 1: page++; break;
                default: break;
            }

            if (Content.transform.childCount > 0)
            {
                // Destroy takes effect at the end of the frame, so childCount does not shrink
                // while this loop runs.
                for (int i = 0; i < Content.transform.childCount; i++)
                {
                    Destroy(Content.transform.GetChild(i).gameObject);
                }
            }

            StartCoroutine(GetData(StrURL + page));
        }

        void ShowData()
        {
            // Page is derived from the first row's rank: Pos "61" gives 61/30+1 = 3.
            if (ListPlayer.Count > 0) page = int.Parse(ListPlayer[0].Pos) / 30 + 1;
            float width = ItemPlayer.GetComponent<RectTransform>().rect.width;
            // Content height is rows × 60, for example 30 rows give 1800.
            float height = ListPlayer.Count * dis_y;
            Content.sizeDelta = new Vector2(width, height);
            // Resets the panel to y 0 so a new page starts scrolled to the top.
            Content.transform.position = new Vector2(Content.transform.position.x, 0);
            for (int i = 0; i < ListPlayer.Count; i++)
            {
                GameObject go = ICTools.AddChild(Content.gameObject, ItemPlayer);
                // Row i sits at y = -60i - 40: row 0 at -40 and row 2 at -160, at a fixed x of
                // 330.
                go.transform.localPosition = new Vector3(330, -i * dis_y + pos_y);
                Image img = go.GetComponent<Image>();
                // Alternates the fill origin so neighbouring rows fill in from opposite sides.
                img.fillOrigin = (i % 2 == 0 ? 0 : 1);

                // Flags the final row so that only its animation turns the paging buttons back on.
                StartCoroutine(finish(0, img, ListPlayer[i], i == ListPlayer.Count - 1 ? true : false));
            }
        }


        /// <summary>
        /// Each call waits one frame's duration, adds four times that frame's deltaTime to the fill
        /// and starts itself again until value reaches 1; at 60 fps the step is about 0.067, so
        /// about 15 steps. It then writes the row's texts.
        /// </summary>
        IEnumerator finish(float value, Image img, InfoPlayer _player,bool last = false)
        {
            float delta = Time.deltaTime * 4;
            yield return new WaitForSeconds(Time.deltaTime);
            if (value < 1.0f)
            {
                value = value + delta;
                img.fillAmount = value;
                StartCoroutine(finish(value, img, _player, last));
            }
            else
            {
                Image title = img.transform.FindChild("Title").GetComponent<Image>();
                Text order = img.transform.FindChild("Order").GetComponent<Text>();
                Text Name = img.transform.FindChild("Name").GetComponent<Text>();
                Text Score = img.transform.FindChild("Score").GetComponent<Text>();
                // Ranks 1 to 3 get a medal sprite and hide the order text; every other rank shows
                // its number.
                if (_player.Pos.Equals("1"))
                {
                    title.sprite = title1;
                    order.enabled = false;
                }
                else if (_player.Pos == "2")
                {
                    title.sprite = title2;
                    order.enabled = false;
                }
                else if (_player.Pos == "3")
                {
                    title.sprite = title3;
                    order.enabled = false;
                }
                else
                {
                    order.text = _player.Pos;
                }
                img.name = _player.Pos;
                order.text = _player.Pos;
                Name.text = _player.Name;
                Score.text = _player.Score;
                // Next is shown only while page < countpage, and previous only when page > 1.
                if (last)
                {
                    btnNext.gameObject.SetActive(page < countpage ? true : false);
                    btnPrev.gameObject.SetActive(page > 1 ? true : false);
                }
            }
        }

        /// <summary>
        /// Fills the same Title, Name and Score children as finish, with the rank in a "Stage"
        /// text; it returns 1 once value reaches 1.
        /// </summary>
        float LoadImg(float value, GameObject go, InfoPlayer _player)
        {
            if (value < 1.0f)
            {
                value += Time.deltaTime;
                LoadImg(value, go, _player);
            }

            if (value >= 1.0f)
            {
                value = 1.0f;
                Image title = go.transform.FindChild("Title").GetComponent<Image>();
                Text stage = go.transform.FindChild("Stage").GetComponent<Text>();
                Text Name = go.transform.FindChild("Name").GetComponent<Text>();
                Text Score = go.transform.FindChild("Score").GetComponent<Text>();
                if (_player.Pos.Equals("1"))
                {
                    title.sprite = title1;
                    stage.enabled = false;
                }
                else if (_player.Pos == "2")
                {
                    title.sprite = title2;
                    stage.enabled = false;
                }
                else if (_player.Pos == "3")
                {
                    title.sprite = title3;
                    stage.enabled = false;
                }
                else
                {
                    stage.text = _player.Pos;
                }
                go.name = _player.Pos;
                Name.text = _player.Name;
                Score.text = _player.Score;
            }
            return value;
        }

        /// <summary>
        /// Must run before any page request, since GetData and GetMyProfile append page numbers to
        /// StrURL.
        /// </summary>
        void ReadData()
        {
            StrURL = string.Format(Global.url_top, Global.id);
            url_myscore = string.Format(Global.url_get, Global.id);
            LoadPage1();
        }

        /// <summary>
        /// The response is awaited but never read.
        /// </summary>
        IEnumerator PostHighScore(string _url)
        {
            yield return new WWW(_url);
        }

        /// <summary>
        /// Template slots: {0} best score, {1} name, {2} device identifier, {3} email, {4} game id;
        /// name and email are URL-escaped. The name comes from the "_pf_email" key, which
        /// cls_public.getName fills; an empty name becomes "Player".
        /// </summary>
        void UpHighScore()
        {
            string url;

            string mail = PlayerPrefs.GetString(Global._pf_email);
            string _name = PlayerPrefs.GetString("_pf_email");
            if (string.IsNullOrEmpty(_name)) _name = "Player";
            url = string.Format(Global.url_up, PlayerPrefs.GetInt(Global._pf_max_score), System.Uri.EscapeDataString(_name), SystemInfo.deviceUniqueIdentifier, System.Uri.EscapeDataString(mail), Global.id);
            StartCoroutine(PostHighScore(url));
        }
    }
}
