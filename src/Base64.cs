/*
 *
 *  Base64 encoding table
      0 - A (65)     16 - Q (81)    32 - g (103)	 48 - w (119)
      1 - B (66)     17 - R (82)    33 - h (104)	 49 - x (120)
      2 - C (67)     18 - S (83)    34 - i (105)	 50 - y (121)
      3 - D (68)     19 - T (84)    35 - j (106)	 51 - z (122)
      4 - E (69)     20 - U (85)    36 - k (107)	 52 - 0 (48)
      5 - F (70)     21 - V (86)    37 - l (108)	 53 - 1 (49)
      6 - G (71)     22 - W (87)    38 - m (109)	 54 - 2 (50)
      7 - H (72)     23 - X (88)    39 - n (110)	 55 - 3 (51)
      8 - I (73)     24 - Y (89)    40 - o (111)	 56 - 4 (52)
      9 - J (74)     25 - Z (90)    41 - p (112)	 57 - 5 (53)
     10 - K (75)     26 - a (97)    42 - q (113)	 58 - 6 (54)
     11 - L (76)     27 - b (98)    43 - r (114)	 59 - 7 (55)
     12 - M (77)     28 - c (99)    44 - s (115)	 60 - 8 (56)
     13 - N (78)     29 - d (100)   45 - t (116)	 61 - 9 (57)
     14 - O (79)     30 - e (101)   46 - u (117)	 62 - + (43)
     15 - P (80)     31 - f (102)   47 - v (118)	 63 - / (47)
*/
public class Base64
{
   static string encodingChar = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/ ";

   public static string encode(string source)
   {
      char[] bytes = getPaddedBytes(source);
      int chunkCount = (bytes.Length+2)/3;
      char[] _3th = new char[4];
      char[] chars = new char[4*chunkCount];
      for(int chunkIndex=0; chunkIndex < chunkCount; chunkIndex++)
      {
         convert3To4(bytes, chunkIndex*3, _3th);
         for(int i=0; i<_3th.Length; i++)
            chars[i+4*chunkIndex] = encodingChar[_3th[i]];
      }
   
      int paddedChars = bytes.Length - source.Length;
      for(int i=chars.Length-paddedChars; i<chars.Length; i++)
         chars[i] = '=';
      return new string(chars);
   }

   static char[] getPaddedBytes(string source)
   {
      char[] bytes = source.ToCharArray();
      int requiredPadding = 3 * ((bytes.Length+2)/3);
      char[] padded = new char[requiredPadding];
      System.Array.Copy(bytes, 0, padded, 0, bytes.Length);
      return padded;
   }

   static void convert3To4(char[] source, int sourceIndex, char[] target)
   {
      target[0] = (char)(source[sourceIndex]>>2);
      target[1] = (char)(((source[sourceIndex] & 3)<<4) | ((byte)source[sourceIndex+1]>>4));
      target[2] = (char)(((source[sourceIndex+1] & 15)<<2) | ((byte)source[sourceIndex+2]>>6));
      target[3] = (char)(source[sourceIndex+2] & 63);
   }

   static void convert4To3(byte[] source, byte[] target, int targetIndex)
   {
      target[targetIndex] = (byte)((source[0]<<2) | (source[1]>>4));
      target[targetIndex+1] = (byte)(((source[1]&15)<<4) | (source[2]>>2));
      target[targetIndex+2] = (byte)(((source[2]&3)<<6) | source[3]);
   }
}
