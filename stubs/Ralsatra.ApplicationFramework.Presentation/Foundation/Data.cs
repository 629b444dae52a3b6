// Stand-in for the host framework's persistence layer (Ralsatra.ApplicationFramework.Foundation.Data): units of work and transactions.
// The repositories behind them keep their objects in memory, so a change is visible at once; a transaction only records
// whether it was committed.
using System;
using Ralsatra.ApplicationFramework.Internationalization;
using System.Linq;
using System.Threading;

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

    /// <summary>Creates units of work and counts what happened in them.</summary>
    public class UnitOfWorkFactory : IUnitOfWorkFactory
    {
        private int created;
        private int committed;

        /// <summary>How many units of work were created.</summary>
        public int CreatedCount
        {
            get { return this.created; }
        }

        /// <summary>How many transactions were committed.</summary>
        public int CommittedCount
        {
            get { return this.committed; }
        }

        public IUnitOfWork Create()
        {
            Interlocked.Increment(ref this.created);
            return new UnitOfWork(this);
        }

        internal void OnCommitted()
        {
            Interlocked.Increment(ref this.committed);
        }
    }

    public class UnitOfWork : IUnitOfWork
    {
        private readonly UnitOfWorkFactory factory;

        public UnitOfWork(UnitOfWorkFactory factory)
        {
            this.factory = factory;
        }

        public bool IsDisposed { get; private set; }

        public IGenericTransaction StartTransaction()
        {
            if (this.IsDisposed)
            {
                throw new ObjectDisposedException("UnitOfWork");
            }

            return new GenericTransaction(this.factory);
        }

        public void Dispose()
        {
            this.IsDisposed = true;
        }
    }

    public class GenericTransaction : IGenericTransaction
    {
        private readonly UnitOfWorkFactory factory;

        public GenericTransaction(UnitOfWorkFactory factory)
        {
            this.factory = factory;
        }

        public bool IsCommitted { get; private set; }

        public void Commit()
        {
            if (!this.IsCommitted)
            {
                this.IsCommitted = true;
                this.factory.OnCommitted();
            }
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
}

namespace Ralsatra.ApplicationFramework.Foundation.Exceptions
{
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
