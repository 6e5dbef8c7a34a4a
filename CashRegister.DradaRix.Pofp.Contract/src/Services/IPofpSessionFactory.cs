/*
 * Factory that creates POFP sessions; both the factory and its sessions are disposable.
 */
using CashRegister.DradaRix.Pofp.Contract.Dto;
using System;

namespace CashRegister.DradaRix.Pofp.Contract.Services
{
    public interface IPofpSessionFactory : IDisposable
    {
        IPofpSession Create();
    }
}
