/*
 * Represents one bird on the board grid by integer cell coordinates, an optional GameObject and a
 * type number, so that a breadth-first search can walk groups of same-type birds. FindNodeChild
 * looks up the four grid neighbours in the node dictionary held by DelegateBFS, keyed as x + y *
 * NUMBER_HOUSE_BIRD_HOR. It uses nodeParent so the search does not step straight back to where it
 * came from. The static Compare methods give List.Sort orderings by X or by Y.
 */
using Assets.Scripts.AI;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.ManagerBirdVsZombie
{
    public class Bird
    {
        private int x;
        private int y;
        private byte hp;
        /// <summary>
        /// Set by the search through setNodeParent; FindNodeChild drops the neighbour whose
        /// coordinates equal this node's.
        /// </summary>
        private Bird nodeParent;
        /// <summary>
        /// Only neighbours with the same typeBird are reported; it stays 0 when the two- or
        /// three-argument constructor is used.
        /// </summary>
        private int typeBird;
        private GameObject goCharacter;
        private bool isMoving;
        private SingletonHitpoints hitPoints;
        private DelegateBFS delegateBFS;

        /// <summary>
        /// The constructors chain 4 -&gt; 3 -&gt; 2 arguments, so each of them ends up setting x, y
        /// and the DelegateBFS instance.
        /// </summary>
        public Bird(GameObject gameobjectBird, int x, int y, int typeBird) : this(gameobjectBird, x, y)
        {
            this.typeBird = typeBird;
        }

        public Bird(GameObject goCharacter, int x, int y) :this(x,y)
        {
            this.goCharacter = goCharacter;
            hitPoints = SingletonHitpoints.GetInstance();
        }

        public Bird(int x, int y)
        {
            this.x = x;
            this.y = y;
            delegateBFS = DelegateBFS.GetInstance();
        }

        /// <summary>
        /// Comparison for List.Sort that puts smaller X first; equal X gives 0, so the sort decides
        /// how such birds are ordered.
        /// </summary>
        public static int CompareIncreaseX(Bird bird1, Bird bird2)
        {
            if (bird1.GetX() > bird2.GetX())
            {
                return 1;
            }
            else if (bird1.GetX() < bird2.GetX())
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Opposite of CompareIncreaseX: larger X sorts first.
        /// </summary>
        public static int CompareDecreaseX(Bird bird1, Bird bird2)
        {
            if (bird1.GetX() < bird2.GetX())
            {
                return 1;
            }
            else if (bird1.GetX() > bird2.GetX())
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Larger Y sorts first.
        /// </summary>
        public static int CompareDecreaseY(Bird bird1, Bird bird2)
        {
            if (bird1.GetY() < bird2.GetY())
            {
                return 1;
            }
            else if (bird1.GetY() > bird2.GetY())
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Smaller Y sorts first.
        /// </summary>
        public static int CompareIncreaseY(Bird bird1, Bird bird2)
        {
            if (bird1.GetY() > bird2.GetY())
            {
                return 1;
            }
            else if (bird1.GetY() < bird2.GetY())
            {
                return -1;
            }
            return 0;
        }

        public GameObject GetBirdGO()
        {
            return goCharacter;
        }

        public byte GetHitPoint()
        {
            return hp;
        }

        public void SetX(int x)
        {
            this.x = x;
        }

        public void SetY(int y)
        {
            this.y = y;
        }

        public int GetX()
        {
            return x;
        }

        public int GetY()
        {
            return y;
        }

        public void setNodeParent(Bird nodeParent)
        {
            this.nodeParent = nodeParent;
        }

        public Bird getNodeParent()
        {
            return nodeParent;
        }

        /// <summary>
        /// Returns the same-type neighbours present in the DelegateBFS node dictionary, in the
        /// order y + 1, y - 1, x - 1, x + 1, minus the parent. The bounds checks stop a key from
        /// wrapping into another row: if NUMBER_HOUSE_BIRD_HOR were 6, cell (5,1) has key 11, and
        /// without the x check its right neighbour's key 12 would be cell (0,2).
        /// </summary>
        public List<Bird> FindNodeChild()
        {
            List<Bird> childs = new List<Bird>();
            Dictionary<int, Bird> nodes = delegateBFS.GetNodes();
            Bird child;

            // The y + 1 neighbour is skipped on the last row, so the key never points past the
            // grid.
            if (y < BoardManager.NUMBER_HOUSE_BIRD_VER - 1
                && nodes.TryGetValue(x + (y + 1) * BoardManager.NUMBER_HOUSE_BIRD_HOR, out child)
                && child.typeBird == typeBird)
            {
                childs.Add(child);
                child = null;
            }

            if (y > 0
                && nodes.TryGetValue(x + (y - 1) * BoardManager.NUMBER_HOUSE_BIRD_HOR, out child)
                && child.typeBird == typeBird)
            {
                childs.Add(child);
                child = null;
            }

            if (x > 0 &&
                nodes.TryGetValue((x - 1) + y * BoardManager.NUMBER_HOUSE_BIRD_HOR, out child)
                && child.typeBird == typeBird)
            {
                childs.Add(child);
                child = null;
            }

            if (x < BoardManager.NUMBER_HOUSE_BIRD_HOR - 1 &&
                nodes.TryGetValue((x + 1) + y * BoardManager.NUMBER_HOUSE_BIRD_HOR, out child)
                && child.typeBird == typeBird)
            {
                childs.Add(child);
                child = null;
            }

            // Removes at most one entry, the one at the parent's coordinates; a root node with no
            // parent keeps all its neighbours.
            if (nodeParent != null)
            {
                Bird expanded;
                for (int i = 0; i < childs.Count; i++)
                {
                    expanded = childs[i];
                    if (expanded.GetX() == nodeParent.GetX() && expanded.GetY() == nodeParent.GetY())
                    {
                        childs.RemoveAt(i);
                        break;
                    }
                }
            }
            return childs;
        }
    }
}
