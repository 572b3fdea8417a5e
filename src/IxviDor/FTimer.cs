/*
 * Counts time every frame and writes it to timeText as minutes, seconds and milliseconds. Update
 * changes time only while canCountdown is set by startTimer. isReverseCounter decides whether
 * deltaTime is subtracted or added. stopTimer freezes the value, while setTimer and resetTimer
 * overwrite it without starting the count. setReverseCounter flips the direction and also starts
 * the count, but unsetReverseCounter only flips the direction back.
 */
namespace IxviDor
{
    using System;
    using UnityEngine;
    using UnityEngine.UI;

    public class FTimer : MonoBehaviour
    {
        private bool canCountdown = false;
        private bool isReverseCounter = false;
        public float time;
        public Text timeText;

        /// <summary>
        /// Pads numStr on the left with zeros up to strLength. Longer input comes back unchanged
        /// because the loop runs zero times: ("7", 2) gives "07", and ("123", 2) gives "123".
        /// </summary>
        private string completeDigitWithFormat(string numStr, int strLength)
        {
            int padCount = strLength - numStr.Length;
            string zeros = string.Empty;
            for (int i = 0; i < padCount; i++)
            {
                zeros = zeros + "0";
            }
            return (zeros + numStr);
        }

        public float getCurrentTime()
        {
            return this.time;
        }

        /// <summary>
        /// Splits the float's ToString on '.' to get the whole and fractional digits. For example,
        /// 75.5 gives minutes 1.258, so the minute part is "01:". Seconds become 75.5 - 60 = 15.5,
        /// split into "15" and "5", and "5" is right-padded to "500", giving "01:15:500". The
        /// fraction is cut to three digits, not rounded.
        /// </summary>
        public string getFormatedTime(float lTime)
        {
            if ((lTime / 60f) < 1f)
            {
                string zeroMinutes = "00:";
                string[] timeParts = lTime.ToString().Split(new char[] { '.' });
                if ((timeParts.Length == 1))
                {
                    // An input with no fractional digits, such as 5, formats as "00:05:000".
                    return (zeroMinutes + this.completeDigitWithFormat(timeParts[0], 2) + ":000");
                }
                return (zeroMinutes + this.completeDigitWithFormat(timeParts[0], 2) + ":" + this.completeDigitWithFormat(timeParts[1].PadRight(3, '0').Substring(0, 3), 3));
            }
            float minutes = (lTime / 60f);
            string minuteText = this.completeDigitWithFormat(minutes.ToString().Split(new char[] { '.' })[0], 2) + ":";
            float seconds = lTime - (int.Parse(minutes.ToString().Split(new char[] { '.' })[0]) * 60);
            string[] secondParts = seconds.ToString().Split(new char[] { '.' });
            if ((secondParts.Length == 1))
            {
                return (minuteText + this.completeDigitWithFormat(secondParts[0], 2) + ":000");
            }
            return (minuteText + this.completeDigitWithFormat(secondParts[0], 2) + ":" + this.completeDigitWithFormat(secondParts[1].PadRight(3, '0').Substring(0, 3), 3));
        }

        private void Start()
        {
        }

        private void Update()
        {
            if (this.canCountdown)
            {
                if (this.isReverseCounter)
                {
                    this.time -= Time.deltaTime;
                }
                else
                {
                    this.time += Time.deltaTime;
                }
                // The label is refreshed on every counting frame. In reverse mode the value keeps
                // dropping past zero until stopTimer is called.
                this.timeText.text = this.getFormatedTime(this.time);
            }
        }

        public void resetTimer()
        {
            this.time = 0f;
            // This writes a plain "0" instead of the formatted form, so the label looks different
            // until the next counting frame.
            this.timeText.text = "0";
        }

        public void setReverseCounter(float cTime)
        {
            this.isReverseCounter = true;
            this.startTimer(cTime);
        }

        public void setTimer(float cTime)
        {
            this.time = cTime;
            this.timeText.text = cTime.ToString();
        }

        public void startTimer()
        {
            this.canCountdown = true;
        }

        public void startTimer(float cTime)
        {
            this.canCountdown = true;
            this.time = cTime;
            this.timeText.text = cTime.ToString();
        }

        public void stopTimer()
        {
            this.canCountdown = false;
        }

        public void unsetReverseCounter()
        {
            this.isReverseCounter = false;
        }
    }
}
