/*
 * Drives sprite animations made of named Infos, each holding named Details whose sprite arrays
 * advance in step. Init must run first: it builds the name-to-index dictionaries and each Info's
 * frame delay from FPS, and lookups return null before it. AddTime passes elapsed time to every
 * Info, which steps all its Details once per elapsed delay and advances a shared reference frame.
 * SetDetailSprite swaps a Detail's sprites and realigns it to that reference frame, so details of
 * different lengths stay in phase.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class AnimationInfo
{
    public string Name;

    public Info[] Infos;

    private Dictionary<string, int> _infosIndexDictionary;


    public void Init()
    {
        _infosIndexDictionary = new Dictionary<string, int>();
        if (this.Infos != null)
        {
            for (int i = 0; i < this.Infos.Length; i++)
            {
                // A duplicate name keeps the index of its last occurrence.
                _infosIndexDictionary[this.Infos[i].Name] = i;

                this.Infos[i].Init();
            }
        }
    }

    public Info GetInfo(string name)
    {
        if (this.Infos != null && this.Infos.Length > 0 && _infosIndexDictionary != null && _infosIndexDictionary.ContainsKey(name) == true)
            return this.Infos[_infosIndexDictionary[name]];
        return null;
    }

    public Sprite GetCurrentSprite(string infoName, string detailName)
    {
        Info tInfo = this.GetInfo(infoName);
        if (tInfo != null)
            return tInfo.GetSprite(detailName);
        return null;
    }

    public void AssignSprite(string infoName, string detailName, Sprite[] spriteArr)
    {
        Info tInfo = this.GetInfo(infoName);
        if (tInfo != null)
            tInfo.SetDetailSprite(detailName, spriteArr);
    }

    public void AddTime(float deltaTime, bool loop, float fpsMultiplier = 1f)
    {
        foreach (Info info in this.Infos)
            info.AddTimer(deltaTime, loop, fpsMultiplier);
    }

    /// <summary>
    /// Puts every detail of every Info on refFrame, wrapped to the detail's length.
    /// </summary>
    public void ResetFrameByRef(int refFrame)
    {
        foreach (Info info in this.Infos)
            foreach (Info.Detail detail in info.Details)
                detail.ResetFrameByRef(refFrame);
    }

    public bool IsAnimationEnd()
    {
        // Null Infos count as ended; one unfinished Info makes the whole animation unfinished.
        bool isEnd = true;
        if (this.Infos == null)
            return isEnd;
        foreach (Info info in this.Infos)
        {
            if (info.IsAnimationEnd() == false)
            {
                isEnd = false;
                break;
            }
        }
        return isEnd;
    }

    [System.Serializable]
    public class Info
    {
        public string Name;

        public float FPS;

        public Detail[] Details;

        private Dictionary<string, int> _detailsIndexDictioanry;

        //delay
        private float _delay = 0f;

        //timer
        private float _timer = 0f;

        private int _currecntRefFrame;

        /// <summary>
        /// Stays 0 until SetDetailSprite computes it, and until then the reference frame never
        /// moves off 0.
        /// </summary>
        private int _maxRefFrame;

        public void Init()
        {
            _detailsIndexDictioanry = new Dictionary<string, int>();

            // FPS of 0 or less leaves _delay at 0, so AddTimer returns without stepping.
            if (this.FPS > 0f)
                this._delay = 1f / this.FPS;

            if (this.Details != null)
            {
                for (int i = 0; i < this.Details.Length; i++)
                {
                    _detailsIndexDictioanry[this.Details[i].Name] = i;

                    this.Details[i].ResetFrame();
                }
            }
        }

        public void AddTimer(float deltaTime, bool loop, float fpsMultiplier = 1f)
        {
            // A multiplier of 0 is treated as 1; a multiplier of 2 halves the delay, so FPS 10
            // steps every 0.05 s instead of 0.1 s. A negative result returns below with the timer
            // unchanged.
            if (fpsMultiplier == 0f)
                fpsMultiplier = 1f;

            float fpsDelay = this._delay / fpsMultiplier;
            if (fpsDelay <= 0f)
                return;

            // Leftover time carries over: with a 0.05 s delay and deltaTime 0.12, the loop steps
            // twice and keeps 0.02 for the next call.
            _timer += deltaTime;
            if (_timer >= fpsDelay)//是否需要跳frame
            {
                // With _maxRefFrame 10 and looping, the reference frame runs 1 to 9 and then
                // resets to 0 when it reaches 10; without looping it stays at 10.
                do
                {
                    if (_currecntRefFrame < _maxRefFrame)//是否需要增加參考frame
                        _currecntRefFrame += 1;
                    foreach (Detail detail in this.Details)//更新frame
                        detail.NextFrame(loop);

                    //減時間
                    _timer -= fpsDelay;
                    if (loop == true && _currecntRefFrame >= _maxRefFrame)//循環時是否需要將參考Frame歸0
                        this._currecntRefFrame = 0;
                } while (_timer >= fpsDelay);//是否因為時間過長需要再跑一次
            }
        }

        public Detail GetDetail(string name)
        {
            if (this.Details != null && this.Details.Length > 0 && _detailsIndexDictioanry != null && _detailsIndexDictioanry.ContainsKey(name) == true)
                return this.Details[_detailsIndexDictioanry[name]];
            return null;
        }

        public Sprite GetSprite(string detailName)
        {
            Detail tDetail = this.GetDetail(detailName);
            if (tDetail != null)
                return tDetail.GetCurrentSprite();
            return null;
        }

        public bool IsAnimationEnd()
        {
            bool isEnd = true;
            if (this.Details == null)
                return isEnd;
            foreach (Detail detail in this.Details)
            {
                if (detail.IsLastFrame() == false)
                {
                    isEnd = false;
                    break;
                }
            }
            return isEnd;
        }

        /// <summary>
        /// 設定detail圖片
        /// </summary>
        /// <param name="detailName">細節chest/bolt/台詞/客人</param>
        /// <param name="spriteArr">圖片集</param>
        public void SetDetailSprite(string detailName, Sprite[] spriteArr)
        {
            Detail tDetail = this.GetDetail(detailName);
            if (tDetail != null)
            {
                //將動畫換好
                tDetail.Sprites = spriteArr;
                //重算最大參考幀
                CalcMaxRefFrame();
                //重設幀數
                tDetail.ResetFrameByRef(this._currecntRefFrame);
            }
        }

        /// <summary>
        /// 計算最大參考幀
        /// 由所有detail的總frame數除以GCD而得
        /// </summary>
        private void CalcMaxRefFrame()
        {
            //Detail間最大公因數
            int maxGCD = 1;
            // Seeding gcd with 0 works because GCD(0, n) is n. For lengths 10 and 5, the product
            // is 50 and the gcd 5, so the range is 10; for 10, 5 and 4, the gcd is 1 and the range
            // is 200.
            int gcd = 0;
            foreach (Detail detail in this.Details)
            {
                if (detail.Sprites != null)
                {
                    maxGCD *= detail.Sprites.Length;
                    gcd = GCD(gcd, detail.Sprites.Length);
                }
            }
            //做少換取效能，不做的話Detail間重複的frame會多
            //例如 chest 10frame bolt 5frame時 20比較好的做最大值是 10
            if (gcd > 0)
            {
                maxGCD = maxGCD / gcd;
                // The stored maximum only grows here, so swapping in shorter sprites never lowers
                // it; it drops to 0 only when no detail has a non-empty sprite array.
                if (this._maxRefFrame < maxGCD)
                    this._maxRefFrame = maxGCD;
            }
            else
            {
                this._maxRefFrame = 0;
            }
        }

        /// <summary>
        /// Recursive Euclid: GCD(10, 5) calls GCD(5, 0) and returns 5.
        /// </summary>
        private int GCD(int a, int b)
        {
            if (b == 0)
                return a;
            return GCD(b, a % b);
        }

        [System.Serializable]
        public class Detail
        {
            public string Name;

            public Sprite[] Sprites;

            // Animation frame
            private int _currentFrame;

            public Sprite GetCurrentSprite()
            {
                if (this.Sprites != null && _currentFrame < this.Sprites.Length)
                    return this.Sprites[_currentFrame];
                return null;
            }

            public void NextFrame(bool loop)
            {
                if (this.Sprites != null)
                {
                    // Past the end, a looping detail wraps to 0 and a non-looping one holds its
                    // last sprite, which IsLastFrame then reports.
                    this._currentFrame++;
                    if (this._currentFrame >= this.Sprites.Length)
                        this._currentFrame = (loop == true ? 0 : this.Sprites.Length - 1);
                }
            }

            public void ResetFrame()
            {
                this._currentFrame = 0;
            }

            public bool IsLastFrame()
            {
                if (this.Sprites == null || this._currentFrame == this.Sprites.Length - 1)
                {
                    return true;
                }
                return false;
            }

            public void ResetFrameByRef(int refFrame)
            {
                // Wraps the shared reference frame into this detail's range: reference frame 7 on
                // a 5-sprite detail gives frame 2.
                if (this.Sprites != null)
                    this._currentFrame = refFrame % Sprites.Length;
            }
        }
    }
}
