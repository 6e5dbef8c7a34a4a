/*
 * Exceptions for the outcomes of verifying an attendant: not found, access denied, already logged
 * in, and verification still pending. All derive from AttendantVerifyException, so one catch of
 * the base type handles every verification failure. None of them carries a message or data.
 */
using System;

namespace SelfCheckout.Engine.Interfaces.AttendantServices
{
    internal class AttendantVerifyException : Exception
    {
        public AttendantVerifyException()
        {
        }
    }

    internal class AttendantNotFoundException : AttendantVerifyException
    {
        public AttendantNotFoundException()
        {
        }
    }

    internal class AttendantAccessDeniedException : AttendantVerifyException
    {
        public AttendantAccessDeniedException()
        {
        }
    }

    internal class AttendantAlreadyLoggedException : AttendantVerifyException
    {
        public AttendantAlreadyLoggedException()
        {
        }
    }

    internal class AttendantPendingVerificationException : AttendantVerifyException
    {
        public AttendantPendingVerificationException()
        {
        }
    }
}
