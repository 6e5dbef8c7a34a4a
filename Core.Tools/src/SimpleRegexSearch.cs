/*
 * Wraps a native compiled expression: the constructor builds it into a native handle, SearchIn
 * runs it over text and casts the native integer outcome to SimpleRegExSearchResult, and Dispose
 * or the finalizer frees the handle. A zero return from either native create or search call means
 * failure, and the library's last error text becomes the exception message.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Core.Types;
using Newtonsoft.Json;

namespace Core.Tools 
{
    public class SimpleRegExSearch : IDisposable 
	{
        [DllImport("simple_regex", CharSet = CharSet.Unicode)]
        static extern Int32 createExpression(out IntPtr h, String exp);

        [DllImport("simple_regex")]
        static extern void deleteExpression(HandleRef h);

        [DllImport("simple_regex", CharSet = CharSet.Unicode)]
        static extern Int32 regExSearch(HandleRef h, string text, out Int32 result );

        [DllImport("simple_regex", CharSet = CharSet.Ansi)]
        static extern void getLastError(StringBuilder s, Int32 maxCount); 

        /// <summary>
        /// Pairs the native pointer with this object so the wrapper stays reachable while a native
        /// call is using the handle.
        /// </summary>
        HandleRef handle;

        public SimpleRegExSearch(string exp)
		{
            IntPtr h;
            if (createExpression(out h, exp) == 0)
            {
                // The buffer's capacity of 1024 is passed as the limit for the native error text.
                var errMsg = new StringBuilder(1024);
                getLastError(errMsg, errMsg.Capacity);
                throw new Exception(errMsg.ToString());
            }

            handle = new HandleRef(this, h);
        }

        public SimpleRegExSearchResult SearchIn(string text) 
        {
            Int32 result;
            // Any failed search throws, so a returned result always comes from a successful native
            // call.
            if (regExSearch(handle, text, out result) == 0) 
            {
                var errMsg = new StringBuilder(1024);
                getLastError(errMsg, errMsg.Capacity);
                throw new Exception(errMsg.ToString());
            }

            return (SimpleRegExSearchResult) result;
        }

        ~SimpleRegExSearch() 
        {
            Dispose(false);
        }

        public void Dispose() 
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        bool disposed;

        protected virtual void Dispose(bool disposing) 
        {
            // The flag makes repeated Dispose calls skip deleteExpression, so the native handle is
            // released only once.
            if (!disposed) 
            {
                deleteExpression(handle);
                handle = new HandleRef(null, IntPtr.Zero);
            }

            disposed = true;
        }
    }
}
