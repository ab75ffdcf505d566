using Assets.Scripts.ManagerBirdVsZombie;
using System.Collections.Generic;

namespace Assets.Scripts.AI
{
    /// <summary>
    /// Breadth-first flood fill from one bird over whatever FindNodeChild returns; every bird
    /// reached ends up in close, start included.
    /// </summary>
    class BFSAlgorithm
    {
        List<Bird> open, close, child;

        public BFSAlgorithm() {
            open = new List<Bird>();
            close = new List<Bird>();
            child = new List<Bird>();
        }

        void BFS (Bird start) {
            open.Clear();
            close.Clear();
            child.Clear();
            open.Add(start);
            while (true) {
                // Neu list open rong dung loop
                if (open.Count == 0) {
                    break;
                }
                // open works as a FIFO queue, taking from the front and appending at the back,
                // which keeps the search breadth-first.
                Bird nodeCurrent = open[0];
                close.Add(nodeCurrent);
                open.RemoveAt(0);
                child = nodeCurrent.FindNodeChild();
                for (int i = 0; i < child.Count; i ++) {
                    Bird childTemp = child[i];
                    // Kiem tra node child da ton tai trong open chua, - true la co , - false la khong co
                    bool checkNodeInOpen = false;
                    for (int j = 0; j < open.Count; j ++) {
                        Bird childInOpen = open[j];
                        // Nodes are matched by grid coordinates, not by reference, so two Bird
                        // objects on the same cell count as one node.
                        if (childTemp.GetX() == childInOpen.GetX() && childTemp.GetY() == childInOpen.GetY()) {
                            checkNodeInOpen = true;
                            break;
                        }
                    }
                    // Neu node child khong co trong open
                    if (!checkNodeInOpen) {
                        int index = 0;
                        // Neu node child khong co trong close
                        for (; index < close.Count; index++) {
                            Bird childInClose = close[index];
                            if (childTemp.GetX() == childInClose.GetX() && childTemp.GetY() == childInClose.GetY()) {
                                break;
                            }
                        }
                        // Neu node child khong co trong close [index == kich thuoc cua close]
                        if (index == close.Count) {
                            childTemp.setNodeParent(nodeCurrent);
                            open.Add(childTemp);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the internal close list itself, not a copy, so a later BFS on this instance
        /// clears what the caller holds.
        /// </summary>
        public List<Bird> GetNodeCanAttack (Bird start) {
            BFS(start);
            return close;
        }
    }
}
