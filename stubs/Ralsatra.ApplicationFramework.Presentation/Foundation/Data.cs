// Stand-in for the host framework's persistence layer (Ralsatra.ApplicationFramework.Foundation.Data): units of work and transactions.
// The repositories behind them keep their objects in memory, so a change is visible at once and a commit has nothing to do.
using System;
using Ralsatra.ApplicationFramework.Internationalization;
using System.Linq;

namespace Ralsatra.ApplicationFramework.Foundation.Data
{
    /// <summary>A transaction inside a unit of work.</summary>
    public interface IGenericTransaction : IDisposable
    {
        void Commit();
    }

    /// <summary>A session with the database; repositories work inside it.</summary>
    public interface IUnitOfWork : IDisposable
    {
        IGenericTransaction StartTransaction();
    }

    public interface IUnitOfWorkFactory
    {
        IUnitOfWork Create();
    }

    public class UnitOfWorkFactory : IUnitOfWorkFactory
    {
        public IUnitOfWork Create()
        {
            return new UnitOfWork();
        }
    }

    public class UnitOfWork : IUnitOfWork
    {
        private bool disposed;

        public IGenericTransaction StartTransaction()
        {
            if (this.disposed)
            {
                throw new ObjectDisposedException("UnitOfWork");
            }

            return new GenericTransaction();
        }

        public void Dispose()
        {
            this.disposed = true;
        }
    }

    /// <summary>A transaction: the repositories' changes are already stored, so committing has nothing left to do.</summary>
    public class GenericTransaction : IGenericTransaction
    {
        public void Commit()
        {
        }

        public void Dispose()
        {
        }
    }
}

namespace Ralsatra.ApplicationFramework.Foundation.Exceptions
{
    /// <summary>The database could not read or write (its callers name it from the framework's exceptions).</summary>
    [Serializable]
    public class PersistenceException : RalsatraException
    {
        public PersistenceException(RalsatraMessageBase message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>Set by the host once a persistence exception was reported; background jobs then stop touching the database.</summary>
    public static class PersistenceExceptionHelper
    {
        public static bool IsPersistenceExceptionThrown { get; set; }
    }

    public static class ExceptionExtensions
    {
        /// <summary>True if the exception or one of its inner exceptions is a T.</summary>
        public static bool IsOrContainsExceptionOfType<T>(this Exception exception) where T : Exception
        {
            for (var current = exception; current != null; current = current.InnerException)
            {
                if (current is T)
                {
                    return true;
                }

                var aggregate = current as AggregateException;
                if (aggregate != null && aggregate.InnerExceptions.Any(inner => inner.IsOrContainsExceptionOfType<T>()))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
