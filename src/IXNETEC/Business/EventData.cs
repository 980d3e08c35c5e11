/*
 * Describes an event, with lazily built name and banner keys and a weighted random draw over the
 * event's gacha items. The draw needs AssignCanGachaListAndTotalChance to be called first; until
 * then GetRandomEventGacha returns null. The draw scales a uniform random value by TotalChance,
 * then walks the eligible items in shuffled order, subtracting each item's Chance until one covers
 * what is left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


namespace IXNETEC.Business
{

    public class EventData
    {
        public int EventId { get; set; }
        private string _eventNameKey;
        public string EventName
        {
            get
            {
                if (_eventNameKey == null)
                {
                    _eventNameKey = string.Format("EventName{0}", EventId);
                }
                return _eventNameKey;
            }
        }
        public long EventStartBuyTime { get; set; }
        public long EventEndTime { get; set; }
        private List<EventGacha> _eventGachaList;
        public List<EventGacha> EventGachaList
        {

            get
            {
                if (_eventGachaList == null)
                {
                    _eventGachaList = new List<EventGacha>();
                }
                return _eventGachaList;
            }
        }
        private EventGacha _bonusItem;
        public EventGacha BonusItem
        {

            get
            {
                if (_bonusItem == null)
                {
                    // The result is cached only when an item is found: with no Bonus item,
                    // FirstOrDefault returns null and the search runs again on every read.
                    _bonusItem = EventGachaList.Where(x => x.ItemRareType == EventGachaItemRareType.Bonus).FirstOrDefault();
                }
                return _bonusItem;
            }
        }

        /// <summary>
        /// -1 marks that no total has been assigned yet.
        /// </summary>
        private float _totalChance = -1;

        public float TotalChance
        {
            get
            {
                return _totalChance;
            }
        }

        private bool _initedRandomList = false;
        public bool InitedRandomList   
        {
            get
            {
                return _initedRandomList;
            }
        }

        private List<EventGacha> _canGachaList;
        public List<EventGacha> CanGachaList
        {
            get
            {
                return _canGachaList;
            }
        }
        private string _bannerStr;
        public string BannerStr
        {

            get
            {
                // Built from the id, so EventId 4 gives "event_banner_4"; an empty value is
                // rebuilt as well as a null one.
                if (string.IsNullOrEmpty(_bannerStr))
                {
                    _bannerStr = string.Format("event_banner_{0}", EventId);
                }
                return _bannerStr;
            }
        }
        private string _smallBannerStr;
        public string SmallBannerStr
        {

            get
            {
                if (string.IsNullOrEmpty(_smallBannerStr))
                {
                    _smallBannerStr = string.Format("event_button_banner_{0}", EventId);
                }
                return _smallBannerStr;
            }
        }


        public EventGacha GetRandomEventGacha()
        {
            if(InitedRandomList == false)
            {
                return null;
            }
            // Example with TotalChance 10 and shuffled items of Chance 2, 3 and 5: a rand of 4.2
            // passes the first item (4.2 > 2, leaving 2.2) and returns the second (2.2 <= 3).
            float rand = UnityEngine.Random.value * TotalChance;
            // Shuffling changes only the order of the walk. When TotalChance equals the sum of the
            // Chances, each item is still picked with probability Chance divided by TotalChance.
            var availableGacha = CanGachaList.OrderBy(x => UnityEngine.Random.value).ToList();
            if(availableGacha.Count > 0)
            {
                for (int i = 0; i < availableGacha.Count; i++)
                {
                    if (rand <= availableGacha[i].Chance)
                    {
                        return availableGacha[i];
                    } else
                    {
                        rand -= availableGacha[i].Chance;
                    }
                }
                // Reached only when rand is larger than the sum of all Chances, which can happen
                // only if TotalChance is larger than that sum; the leftover case falls back to a
                // uniform pick.
                return availableGacha[UnityEngine.Random.Range(0,availableGacha.Count)];
            } else
            {
                return null;
            }

        }

        /// <summary>
        /// Keeps the list reference as given and takes chance as passed in, without summing it from
        /// the list.
        /// </summary>
        public void AssignCanGachaListAndTotalChance(List<EventGacha> canGachaList,float chance)
        {
            _initedRandomList = true;
            _canGachaList = canGachaList;
            _totalChance = chance;

        }
    }
}
