/* Stand-in for the native helper libioctlproxy64.so that Posix.IO (Posix.IO.IODevice) P/Invokes and that
 * the repo does not hold: each call hands on to the libc call of the same name on the device's descriptor.
 * read_string leaves room for a closing NUL, so the StringBuilder gets a terminated string.
 * Built by Posix.IO/Posix.IO.csproj: gcc -shared -fPIC -o libioctlproxy64.so ioctlproxy.c
 */
#include <fcntl.h>
#include <sys/ioctl.h>
#include <unistd.h>

int ioctl_proxy_open(const char *dev, int mode)
{
	return open(dev, mode);
}

void ioctl_proxy_close(int dev)
{
	close(dev);
}

int ioctl_proxy_read_string(int dev, char *str, int size)
{
	int n = size > 0 ? (int)read(dev, str, (size_t)(size - 1)) : 0;
	if (size > 0)
		str[n > 0 ? n : 0] = 0;
	return n;
}

int ioctl_proxy_ioctl(int dev, int req, int data)
{
	return ioctl(dev, (unsigned long)req, data);
}
