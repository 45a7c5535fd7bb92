/*
 * Stand-in for the one WMI query the tool makes (System.Management is not implemented by Mono):
 * new ManagementObject("win32_logicaldisk.deviceid=\"X:\"").Get(), then ["FreeSpace"]. It answers
 * from the real free space of the file system of the current directory: the device id holds only the
 * first character of the log's full path ("C:" on Windows, "/:" here), and the log folder defaults
 * to the current directory.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace System.Management
{
	public class ManagementObject
	{
		private long freeSpace;

		public ManagementObject(string path)
		{
		}

		// statvfs(3) of Linux x86_64: eight-byte fields, f_frsize second and f_bavail fifth.
		[DllImport("libc", SetLastError = true)]
		private static extern int statvfs(string path, ulong[] buffer);

		public void Get()
		{
			ulong[] buffer = new ulong[16];
			if (statvfs(Directory.GetCurrentDirectory(), buffer) != 0)
				throw new IOException("statvfs failed: " + Marshal.GetLastWin32Error());
			freeSpace = (long)(buffer[4] * buffer[1]);
		}

		public object this[string propertyName]
		{
			get
			{
				if (propertyName.ToLower() != "freespace")
					throw new ArgumentException("Not found: " + propertyName);
				return (ulong)freeSpace;
			}
		}
	}
}
