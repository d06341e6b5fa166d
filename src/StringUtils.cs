/*
 * Maps a character to an int code using its bytes in Encoding.Default, which differs by platform.
 */
using UnityEngine;
using System.Text;

public class StringUtils
{
     public StringUtils()
     {
 
     }

     public static int GetSpellCodeByOneChar(char ch)
     {
          string s = ch.ToString();
          byte[] bytes = Encoding.Default.GetBytes(s);
         if (bytes.Length > 1)
         {
             int i1 = (int)(bytes[0]);
             int i2 = (int)(bytes[1]);
             // The two leading bytes form one value: first byte times 256 plus second byte.
             int i3 = i1 << 8;
             int i4 = i3+ i2;

             int[] start = {45217, 45253, 45761, 46318, 46826, 47010, 47297, 47614, 48119, 48119, 49062, 49324, 49896, 50371, 50614, 50622, 50906, 51387, 51446, 52218, 52698, 52698, 52698, 52980, 53689, 54481};
             for (int j = 0; j < 26; j++)
             {
                 int end = 55290; //最后一个end应该是   55289
                 if (j != 25)
                     end = start[j + 1];
                 // The ranges are half-open, and the last one ends at 55290. For example, 47000
                 // falls in [46826, 47010) at j=4 and returns 204. A value in no range returns 0.
                 if (i4 >= start[j] && i4 < end)
                 {//在这段中找到
                     return j+200; //返回对应字母 ，比如200 就是a
                 }
             }
             return 0;
         }
         else
         {
             // Single bytes from 95 to 122 are shifted down by 32, so 'a' (97) gives 65; all other
             // single bytes are returned unchanged.
             if (bytes[0] > 94 && bytes[0] < 123)
             {
                 return (int)bytes[0] - 32;
             }
             return (int)bytes[0];
         }
     }
}
