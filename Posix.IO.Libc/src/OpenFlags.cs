/*
 * Open flags: one access mode from 0 to 2, ORed with single-bit options.
 */
namespace Posix.IO.Libc {

    public enum OpenFlags {
        /// <summary>
        /// Being zero, this mode applies whenever neither of the two low bits is set.
        /// </summary>
        O_RDONLY = 0,
        O_WRONLY = 1,
        O_RDWR = 2,
        O_CREAT = 64,
        O_EXCL = 128,
        O_NOCTTY = 256,
        O_TRUNC = 512,
        O_APPEND = 1024,
        O_NONBLOCK = 2048,
        O_SYNC = 4096,
    }
}
