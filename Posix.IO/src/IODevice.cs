/*
 * Opens a device through a native helper library, then lets callers read strings from it, send
 * ioctl requests and close it. Every call picks ioctlproxy64 when IntPtr.Size is 8 and ioctlproxy
 * otherwise, so the bitness of the process decides which library must be present. The handle is
 * kept in _dev. Operations throw while it is not positive, Close resets it to 0, and Dispose
 * closes the device only while it is still open.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Posix.IO
{
	/// <summary>
	/// Values can be combined with bitwise OR before the constructor casts them to int; for
	/// example, O_WRONLY | O_CREAT | O_TRUNC gives 0x0241. O_RDONLY is 0, so it adds nothing to
	/// such a combination.
	/// </summary>
	public enum OpenFlags {
		O_RDONLY = 0x0000,
		O_WRONLY = 0x0001,
		O_RDWR =   0x0002,
		O_CREAT =  0x0040,
		O_EXCL =   0x0080,
		O_NOCTTY = 0x0100,
		O_TRUNC =  0x0200,
		O_APPEND = 0x0400,
		O_NONBLOCK=0x0800,
		O_SYNC =   0x1000
	}
	
	public class IODevice : IDisposable
	{
		
		int _dev;
		
		public static IODevice Open(string path, OpenFlags mode)
		{
			return new IODevice(path, mode);
		}
		
		/// <summary>
		/// The builder is filled through interop, and the method returns the helper's read result
		/// unchanged.
		/// </summary>
		public int ReadString(StringBuilder str, int size)
		{
			if (_dev <= 0) {
				throw new Exception("Device already closed");
			}
			if (IntPtr.Size != 8) {
			    return DllProxy.ioctl_proxy_read_string(_dev, str, size);
			}
			return DllProxy64.ioctl_proxy_read_string(_dev, str, size);
		}
		
		public int IoCtl(int mode, int data)
		{
			if (_dev <= 0) {
				throw new Exception("Device already closed");
			}
			if (IntPtr.Size != 8) {
			    return DllProxy.ioctl_proxy_ioctl(_dev, mode, data);
			}
			return DllProxy64.ioctl_proxy_ioctl(_dev, mode, data);
		}
		
		public int IoCtl(int mode)
		{
			if (_dev <= 0) {
				throw new Exception("Device already closed");
			}
			if (IntPtr.Size != 8) {
			    return DllProxy.ioctl_proxy_ioctl(_dev, mode, 0);
			}
			return DllProxy64.ioctl_proxy_ioctl(_dev, mode, 0);
		}
		
		public void Close()
		{
			if (_dev <= 0) {
				throw new Exception("Device closed");
			}
			if (IntPtr.Size == 8) {
			    DllProxy64.ioctl_proxy_close(_dev);
			} else {
			    DllProxy.ioctl_proxy_close(_dev);
			}
			_dev = 0;
		}
		
		public void Dispose()
		{
			if (_dev > 0) {
				Close();
			}
		}
		
		/// <summary>
		/// A negative handle from the helper throws here. A handle of 0 is not rejected, but every
		/// later call treats it as closed.
		/// </summary>
		private IODevice(string path, OpenFlags mode)
		{
			if (IntPtr.Size == 8) {
			    _dev = DllProxy64.ioctl_proxy_open(path, (int)mode);
			} else {
				_dev = DllProxy.ioctl_proxy_open(path, (int)mode);
			}
			if (_dev < 0) {
				throw new Exception("Cannot open io device: " + path);
			}
		}
	}
	
    class DllProxy {
    	[DllImport("ioctlproxy")]
        public static extern int ioctl_proxy_open(string dev, int mode);

    	[DllImport("ioctlproxy")]
        public static extern void ioctl_proxy_close(int dev);

    	[DllImport("ioctlproxy")]
        public static extern int ioctl_proxy_read_string(int dev, StringBuilder str, int size);

    	[DllImport("ioctlproxy")]
        public static extern int ioctl_proxy_ioctl(int dev, int req, int data);
    }

    class DllProxy64 {
    	[DllImport("ioctlproxy64")]
        public static extern int ioctl_proxy_open(string dev, int mode);

    	[DllImport("ioctlproxy64")]
        public static extern void ioctl_proxy_close(int dev);

    	[DllImport("ioctlproxy64")]
        public static extern int ioctl_proxy_read_string(int dev, StringBuilder str, int size);

    	[DllImport("ioctlproxy64")]
        public static extern int ioctl_proxy_ioctl(int dev, int req, int data);
    }
}
