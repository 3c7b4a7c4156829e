/*
 * Frame checksum: adds len bytes from index, wrapping at 256, and returns 0xFF minus that sum.
 */
namespace Communication
{
    public class CommHelper
    {
      public  static byte GetCheck(byte[] by, int index, int len)
      {
          byte check = 0;
          for (int i = 0; i < len; i++)
          {
              check += by[i + index];
          }
          return (byte)(0xff-check);
      }
    }
    
}
