/*
 * Serializable record of one rival: car id, star count, title and description keys, and flags for
 * defeat and whether it was shown.
 */
using System;

namespace Serializer
{
    [Serializable]
    public class RedRival
    {
        public int carId;
        public int starAmount;

        public string titleKey;
        public string descriptionKey;

        public bool defeated;
        public bool defeatShown;
    }
}
