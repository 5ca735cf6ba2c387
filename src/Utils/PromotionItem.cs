using System;
using System.Collections.Generic;
using UnityEngine;

namespace Utils
{
    /// <summary>
    /// One bobblehead promotion: its id (which bubble and button it gets), its texts and how often it may show.
    /// </summary>
    public class PromotionItem
    {
        public int id;

        public List<string> textKeys = new List<string>();

        // Shows allowed; 0 is no limit.
        public int maxShows;

        public Action btn3Delegate;

        private string ShownKey
        {
            get { return "PromotionShown_" + id; }
        }

        public bool IsAvailable()
        {
            return maxShows == 0 || PlayerPrefs.GetInt(ShownKey, 0) < maxShows;
        }

        /// <summary>
        /// Counts a show, kept across sessions.
        /// </summary>
        public void OnShow()
        {
            PlayerPrefs.SetInt(ShownKey, PlayerPrefs.GetInt(ShownKey, 0) + 1);
            PlayerPrefs.Save();
        }
    }
}
