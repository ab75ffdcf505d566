/*
 * Declares the bird and zombie variety enums in the Assets.Scripts namespace.
 */
using UnityEngine;

namespace Assets.Scripts
{
    public enum TypeBird
    {
        BirdBlack,BirdBlue,BirdRed,BirdGreen,BirdPurple,BirdYellow,BirdWhite
    }

    public enum TypeZombie
    {
        ZombieHeadGreen,ZombieHeadBrown,ZombieBaldGreen,ZombieBaldPurple,ZombieBaldBlue,ZombieSwing
    }

}
