/*
 * Wraps a device file opened through libc so that callers can read from its descriptor, issue
 * ioctl requests on it and close it. The descriptor is kept in dev. Every operation first checks
 * that dev is positive and throws once the device is closed. Close resets dev to 0, so calling
 * Close a second time throws, while Dispose quietly skips a device that is already closed.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Posix.IO.Libc {

    public class IODevice: IDisposable {

        private int dev;

        public static IODevice Open(string path, OpenFlags mode) {
            return new IODevice(path, mode);
        }

        /// <summary>
        /// Returns read's own result, which is the number of bytes read or -1 on error.
        /// </summary>
        public int ReadString(StringBuilder str, int size) {
            if(dev>0) {
                return DllProxy.read(dev, str, size);
            } else throw new Exception("Device already closed");
        }

        public int IoCtl(Int32 mode, Int32 data) {
            if(dev>0) {
                return DllProxy.ioctl(dev, mode, data);
            } else throw new Exception("Device already closed");
        }

        public int IoCtl(Int32 mode) {
            if(dev>0) {
                return DllProxy.ioctl(dev, mode, 0);
            } else throw new Exception("Device already closed");
        }

        /// <summary>
        /// The value is boxed and pinned so that ioctl can write through the pointer. The possibly
        /// changed value is then read back from the handle's Target before the handle is freed.
        /// </summary>
        public int IoCtl(Int32 mode, ref Int32 data) {
            if(dev>0) {
                GCHandle hd = GCHandle.Alloc(data, GCHandleType.Pinned);
                IntPtr ptr = hd.AddrOfPinnedObject();
                int u = DllProxy.ioctl(dev, mode, ptr);
                data = (Int32)hd.Target;
                hd.Free();
                return u;
            } else throw new Exception("Device already closed");
        }

        public void Close() {
            if(dev>0) {
                DllProxy.close(dev);
                dev = 0;
            } else throw new Exception("Device closed");
        }

        public void Dispose() {
            if(dev>0) Close();
        }

        private IODevice(string path, OpenFlags mode) {

            dev = DllProxy.open(path, (int)mode);
            // The open call returns -1 on failure, so any negative result aborts construction.
            if(dev<0) throw new Exception("Cannot open io device: "+path);
        }
    }

    class DllProxy {
        [DllImport ("libc", EntryPoint="open")]
        public static extern int open(string dev, int mode);

        [DllImport ("libc", EntryPoint="close")]
        public static extern void close(int dev);

        [DllImport ("libc", EntryPoint="read")]
        public static extern int read(int dev, StringBuilder str, int size);
        
        [DllImport ("libc", EntryPoint="ioctl")]
        public static extern int ioctl(int dev, int req, int data);
        
        [DllImport ("libc", EntryPoint="ioctl")]
        public static extern int ioctl(int dev, int req, IntPtr data);
    }
}
