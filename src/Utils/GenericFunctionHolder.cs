/*
 * Static helpers that draw distinct random ints from a range, parse comma-separated text into int
 * or float arrays, and shorten large numbers with K, M or B suffixes.
 */
using UnityEngine;

namespace Utils
{
    public class GenericFunctionHolder
    {
        /// <summary>
        /// For each slot, values are drawn until one turns up that no earlier slot holds.
        /// Random.Range with ints excludes aMax, so only aMax - aMin distinct values exist, and the
        /// loop can finish only when aAmount is at most that count.
        /// </summary>
        public static int[] GenerateUniqueRandom(int aAmount , int aMin , int aMax)
        {
            int[] lAmountArray = new int[aAmount];

            for (int ctr = 0; ctr < aAmount; ++ctr)
            {
                bool IsGreater = false;
                
                while(!IsGreater)
                {
                    int lRandomVal = Random.Range(aMin, aMax);
                    
                    int lExistanceCounter;
                    for (lExistanceCounter = 0; lExistanceCounter < ctr ; ++lExistanceCounter)
                    {   
                        if(lRandomVal == lAmountArray[lExistanceCounter])
                            break;
                    }

                    // The scan reaching ctr means no earlier slot held the drawn value.
                    if(lExistanceCounter == ctr)
                    {
                        lAmountArray[ctr] = lRandomVal;
                        IsGreater = true;
                    }
                }
            }

            return lAmountArray;
        }

		/// <summary>
		/// Null or empty text gives null rather than an empty array. "3,1,4" gives {3, 1, 4}. A
		/// token int.Parse cannot read, including an empty one left by a trailing comma, throws.
		/// </summary>
		public static int[] ConvertStringToIntArray(string aStr)
		{
			int[] lResults = null;

			if(!string.IsNullOrEmpty(aStr))
			{
				string[] lDummyStr = aStr.Split(',');

				lResults = new int[lDummyStr.Length];

				for(int ctr=0; ctr< lDummyStr.Length; ctr++)
				{
					lResults[ctr] = int.Parse(lDummyStr[ctr]);
				}
			}

			return lResults;
		}

        /// <summary>
        /// Works like the int version, except float.Parse reads each token using the current
        /// culture.
        /// </summary>
        public static float[] ConvertStringToFloatArray( string aStr )
        {
            float[] lResults = null;
            
            if(!string.IsNullOrEmpty(aStr))
            {
                string[] lDummyStr = aStr.Split(',');
                
                lResults = new float[lDummyStr.Length];
                
                for(int ctr=0; ctr< lDummyStr.Length; ctr++)
                {
                    lResults[ctr] = float.Parse(lDummyStr[ctr]);
                }
            }
            
            return lResults;
        }

        /// <summary>
        /// Numbers below 10000 print as they are, negatives included. 12345 becomes 12.345K, since
        /// value * 10 / 10000 equals value / 1000. 2500000 becomes 2.5M, and a billion or more is
        /// divided by 10^9 and given a B. The division is done in float, so the digits shown follow
        /// float precision.
        /// </summary>
        public static string NumberFormatter(int value)
       {
           if (value < 10000)
            {
               return value.ToString();
           }
             if (value >= 10000 && value < 1000000)
             {
                 float tenpower_3 = value;
                 string buildUp = (tenpower_3 * 10 / 10000).ToString();
                     return (buildUp + "K");
         
             }
         
         
             else if (value >= 1000000 && value < 1000000000)
             {
                 float tenpower_6 = value;
                 string buildUp = (tenpower_6 / 1000000).ToString();
                return (buildUp + "M");
             }
         
         
         
             else
             {
                 float tenpower_9 = value;
                 string buildUp = (tenpower_9 / 1000000000).ToString();
                return (buildUp + "B");
             }
       }
        
        
    }
}
