/*
 * Checks whether every argument equals the first one, using the static object.Equals, which also
 * treats two nulls as equal.
 */
using System;

namespace util
{
   public static class IdentifyHelper
    {
       /// <summary>
       /// 是否是所有的参数有重写的Equals
       /// </summary>
       /// <param name="objs"></param>
       /// <returns></returns>
       public static bool IsAllEquals(params object[] objs)
       {

           // A null or empty argument list yields false, while a single argument yields true.
           if (objs == null || objs.Length == 0)
               return false;
           object o = objs[0];
           for (int i = 1; i < objs.Length; i++)
           {
               if (!object.Equals(o, objs[i]))
                   return false;
           }

           return true;
            
       }
    }
}
