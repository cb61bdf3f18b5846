/*
 * Groups the avatar constants in one static class: animation triggers and states, gender, the
 * order of customisation settings, and the hair and hat choices. Every enum here uses implicit
 * values starting at 0.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Constants
{
    public static class AvatarInfo
    {
        /// <summary>
        /// Matches AvatarState name for name and position, so one int names both a state and its
        /// trigger: 2 is Normal and NormalTrigger.
        /// </summary>
        public enum AvatarAnimationTriggers
        {
            IdleTrigger,
            IdleTurnedTrigger,
            NormalTrigger,
            FastTrigger,
        }

        public enum AvatarGender
        {
            Male,
            Female
        }

        public enum AvatarState
        {
            Idle,
            IdleTurned,
            Normal,
            Fast,
        }

        /// <summary>
        /// Nine setting slots numbered 0 to 8, with Hair first and ShirtColor last.
        /// </summary>
        public enum AvatarSettingsIndexes
        {
            Hair,
            Whisker,
            Shirt,
            Hat,
            Glasses,
            SkinColor,
            HairColor,
            WhiskerColor,
            ShirtColor
        }

        /// <summary>
        /// Hair values overlap between genders: 2 is Hawk here but Wavy in AvatarFemaleHairs.
        /// </summary>
        public enum AvatarMaleHairs
        {
            Short,
            Long,
            Hawk,
            Crewcut,
            Curly
        }

        public enum AvatarFemaleHairs
        {
            DoubleBun,
            Stylish,
            Wavy,
            SingleBun,
            Modern,
            LongModern
        }

        /// <summary>
        /// Sixteen hats, numbered 0 to 15.
        /// </summary>
        public enum AvatarHats
        {
            WinterCap,
            MageHat,
            Mexican,
            BlueRibbon,
            Cap,
            PinkRibbon,
            Russian,
            WillyWonka,
            CocodrileDundee,
            Beret,
            Viking,
            Godfather,
            Burger,
            AviatorHelmet,
            Zombie,
            Beer
        }
    }
}
