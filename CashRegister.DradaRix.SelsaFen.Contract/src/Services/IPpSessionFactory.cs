/*
 * Disposable factory that creates payment sessions, which are themselves disposable.
 */
using System;

namespace CashRegister.DradaRix.SelsaFen.Contract.Services
{
    public interface IPpSessionFactory : IDisposable
    {
        IPpSession CreateSession();
    }
}
