/*
 * Declares P/Invoke entry points in ole32 for starting and ending OLE on the calling thread and
 * freeing COM task memory.
 */
using System;
using System.Runtime.InteropServices;

namespace Win32
{
	/// <summary>
	/// Summary description for Ole.
	/// </summary>
	public abstract class Ole
	{
		[DllImport("ole32")]
		public static extern int  OleInitialize(IntPtr vbNullString);

		[DllImport("ole32")]
		public static extern void  CoTaskMemFree(IntPtr hMem); 

		[DllImport("ole32")]
		public static extern void  OleUninitialize(); 

	}
}
