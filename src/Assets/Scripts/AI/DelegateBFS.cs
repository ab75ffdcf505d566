/*
 * Groups connected birds on the board for the attack check. GetComposite rebuilds a position-keyed
 * map from the manager's bird list. It then runs a breadth-first search from each bird found in
 * column x = NUMBER_HOUSE_BIRD_HOR - 1 and keeps each group it reaches, skipping roots already
 * inside an earlier group. The single instance is shared, and each call empties and replaces the
 * lists returned by the previous call.
 */
using Assets.Scripts.ManagerBirdVsZombie;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.AI
{
    public class DelegateBFS
    {
        BFSAlgorithm bfs;
        Dictionary<int, Bird> nodes;
        List<List<Bird>> listOfListBird = new List<List<Bird>>();

        /// <summary>
        /// Created lazily; the constructor is private, so GetInstance is the only way to obtain the
        /// instance.
        /// </summary>
        private static DelegateBFS managerNode;

        private SingletonManagerBird singletonManagerBird;

        DelegateBFS() {
            bfs = new BFSAlgorithm();
            nodes = new Dictionary<int, Bird>();
            singletonManagerBird = SingletonManagerBird.GetInstance();
        }

        public static DelegateBFS GetInstance() {
            if (managerNode == null)
            {
                managerNode = new DelegateBFS();
            }
            return managerNode;
        }

        public void MapPosToHashmap() {
            nodes.Clear();
            List<Bird> shouldCanAttack = singletonManagerBird.GetBirdCantAttack();
            for (int i = 0; i < shouldCanAttack.Count; i ++) {
                // The key is x + y * NUMBER_HOUSE_BIRD_HOR, e.g. x=3, y=2 gives 3 + 2*4 = 11;
                // Dictionary.Add throws if two birds share a cell.
                int value = shouldCanAttack[i].GetX() + shouldCanAttack[i].GetY() * BoardManager.NUMBER_HOUSE_BIRD_HOR;
                nodes.Add(value, shouldCanAttack[i]);
            }
        }

        public List<List<Bird>> GetComposite () {
            // lay vi tri node root nhap duoc (xuat phat la vi tri 1 tren ban co) add vao open
            DeleteListOfListBird();
            MapPosToHashmap();
            listOfListBird = new List<List<Bird>>();
            for (int gameRootX = 1; gameRootX <= BoardManager.NUMBER_HOUSE_BIRD_VER; gameRootX ++) {
                // Ids 3, 7, 11 ... 27 are the cells at x=3 of rows y=0..6, e.g. gameRootX=2 gives
                // 2*4-1 = 7, which is x=3, y=1.
                int id = gameRootX * BoardManager.NUMBER_HOUSE_BIRD_HOR - 1;
                Bird gameRoot;
                if (nodes.TryGetValue(id, out gameRoot)) {
                    if (!CheckBirdInListOfListBird(gameRoot)) {
                        // A fresh search object per root, because each returned group is that
                        // search's own close list.
                        bfs = new BFSAlgorithm();
                        List<Bird> birdTemp = bfs.GetNodeCanAttack(gameRoot);
                        listOfListBird.Add(birdTemp);
                    }
                    gameRoot = null;
                }
                
            }
            return listOfListBird;
        }

        /// <summary>
        /// This also empties the lists handed out last time, since callers hold the same list
        /// objects.
        /// </summary>
        void DeleteListOfListBird() {
            for (int i = 0; i < listOfListBird.Count; i ++) {
                listOfListBird[i].Clear();
            }
            listOfListBird.Clear();
        }


        /// <summary>
        /// Kiem tra birdRoot xem da ton tai trong list chua
        /// </summary>
        /// <param name="birdRoot"></param>
        /// <returns></returns>
        bool CheckBirdInListOfListBird (Bird birdRoot) {
            for (int i = 0; i < listOfListBird.Count; i ++) {
                List<Bird> birds = listOfListBird[i];
                for (int j = 0; j < birds.Count; j ++) {
                    if (birdRoot.GetX() == birds[j].GetX() && birdRoot.GetY() == birds[j].GetY())
                        return true;
                }
            }
            return false;
        }

        public Dictionary<int, Bird> GetNodes() {
            return nodes;
        }
    }
}
