/*
 * Static helpers that turn input text into bounded integers and step them. ValidateNumber parses
 * and clamps, and the stepping helpers run their inputs through it first, so unparsable text
 * counts as 0 before any step. The clock helpers take hour and minute text and return a new
 * two-element array, with the hour at index 0 and the minute at index 1. In both clock helpers
 * 23:59 serves as the last time of the day.
 */
using System;

namespace KLboxInbetriebnahme.Steuerelemente.Picker
{
    public static class MathUtil
    {
        /// <summary>
        /// This parses and clamps num, then adds 1 capped at maxVal or subtracts 1 floored at
        /// minValue. With a range of 0..10, 9 up gives 10, 10 up stays 10, and 0 down stays 0.
        /// </summary>
        public static int IncrementDecrementNumber(string num, int minValue, int maxVal, bool increment)
        {
            int correctNum = ValidateNumber(num, minValue, maxVal);
            if (increment)
                correctNum = (Math.Min(correctNum + 1, maxVal));
            else
                correctNum = (Math.Max(correctNum - 1, minValue));
            return correctNum;
        }

        /// <summary>
        /// This steps the hour by one. Going up, 22:30 becomes 23:30, then 23:59, then 0:00. Going
        /// down, 0:15 becomes 23:59 and 23:59 becomes 23:00; any other time drops by one hour with
        /// its minutes kept, so 23:30 becomes 22:30.
        /// </summary>
        public static int[] ZpIncrementDecrementHours(string numHour, string numMin, bool increment)
        {
            int[] newClock = new int[2];
            newClock[0] = ValidateNumber(numHour, 0, 23);
            newClock[1] = ValidateNumber(numMin, 0, 59);
            if (increment)
            {
                int iHour = newClock[0];
                if (iHour == 23)
                {
                    if (newClock[1] == 59)
                        newClock[0] = newClock[1] = 0;
                    else
                        newClock[1] = 59;
                }
                else
                    newClock[0]++;
            }
            else
            {
                switch (newClock[0])
                {
                    case 0:
                        newClock[0] = 23;
                        newClock[1] = 59;
                        break;
                    case 23:
                        if (newClock[1] == 59)
                            newClock[1] = 0;
                        else
                            newClock[0]--;
                        break;
                    default:
                        newClock[0]--;
                        break;
                }
            }
            return newClock;
        }

        /// <summary>
        /// This steps the minutes by 15 and never changes the hour. Going up, 10:00 becomes 10:15,
        /// 10:45 becomes 10:00, 23:45 becomes 23:59, and 59 goes to 0. Going down, 59 goes to 45, 0
        /// goes to 45 (or to 59 at hour 23), and 10:30 becomes 10:15. Other minutes step by 15 but
        /// stay within 0 to 59, so 10:50 up becomes 10:59 and 10:10 down becomes 10:00.
        /// </summary>
        public static int[] ZpIncrementDecrementMinutes(string numHour, string numMin, bool increment)
        {
            int[] newClock = new int[2];
            newClock[0] = ValidateNumber(numHour, 0, 23);
            newClock[1] = ValidateNumber(numMin, 0, 59);
            if (increment)
            {
                switch (newClock[1])
                {
                    case 59:
                        newClock[1] = 0;
                        break;
                    case 45:
                        if (newClock[0] == 23)
                            newClock[1] = 59;
                        else
                            newClock[1] = 0;
                        break;
                    default:
                        newClock[1] = Math.Min(newClock[1] + 15, 59);
                        break;
                }
            }
            else
            {
                switch (newClock[1])
                {
                    case 0:
                        if (newClock[0] == 23)
                            newClock[1] = 59;
                        else
                            newClock[1] = 45;
                        break;
                    case 59:
                        newClock[1] = 45;
                        break;
                    default:
                        newClock[1] = Math.Max(newClock[1] - 15, 0);
                        break;
                }
            }
            return newClock;
        }
        /// <summary>
        /// Unparsable text returns 0 at once, without the clamping that numbers get. For example,
        /// abc gives 0, while 75 with a range of 0..59 gives 59.
        /// </summary>
        public static int ValidateNumber(string newNum, int minValue, int maxValue)
        {
            int num;
            bool isDigit = Int32.TryParse(newNum, out num);
            if (!isDigit) return 0;
            return ValidateNumber(num, minValue, maxValue);
        }

        /// <summary>
        /// The value is raised to minValue first and then lowered to maxValue, so when minValue
        /// exceeds maxValue the result is maxValue.
        /// </summary>
        public static int ValidateNumber(int newNum, int minValue, int maxValue)
        {
            newNum = Math.Max(newNum, minValue);
            newNum = Math.Min(newNum, maxValue);
            return newNum;
        }
    }
}
