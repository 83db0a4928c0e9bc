/*
 * Holds one name and score, and orders entries by score alone in ascending order, so a sort puts
 * the lowest score first and equal scores compare as equal.
 */
using System;

namespace LandaNor
{
    public class HighScore : IComparable
    {
        public string name = "";
        public int score = 0;

        public int CompareTo(Object obj)
        {
            HighScore tmp = ((HighScore)obj);
            if (score > tmp.score)
                return 1;
            else if (score == tmp.score)
                return 0;
            else
                return -1;
        }
    }
}
