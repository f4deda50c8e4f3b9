using System;
using Microsoft.VisualBasic.Devices;

namespace util
{
    public class HardWareHelper
    {
        /// <summary>
        /// 可用的物理内存(字节)
        /// </summary>
        public static UInt64 GetFreeMemoryOfBytes()
        {
            // A snapshot; the value changes between calls.
            return new ComputerInfo().AvailablePhysicalMemory;
        }
    }
}
