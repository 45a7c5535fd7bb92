/*
 * Stand-in for the one WMI query the tool makes (System.Management is not implemented by Mono):
 * new ManagementObject("win32_logicaldisk.deviceid=\"X:\"").Get(), then ["FreeSpace"]. It answers
 * from the real free space of the file system that holds the device's path; a device id that is
 * not a path (a Windows drive letter such as "C:", or ".:") means the current directory.
 */
using System;
using System.IO;

namespace System.Management
{
	public class ManagementObject
	{
		private string path;
		private long freeSpace;

		public ManagementObject(string path)
		{
			this.path = path;
		}

		public void Get()
		{
			string device = "";
			int start = path.IndexOf('"');
			if (start >= 0)
				device = path.Substring(start + 1).TrimEnd('"').TrimEnd(':');
			string folder = Directory.Exists(device) && Path.IsPathRooted(device) ? device : Directory.GetCurrentDirectory();
			freeSpace = new DriveInfo(Path.GetFullPath(folder)).AvailableFreeSpace;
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
