// Stand-in for the host framework's persistence layer (Ralsatra.ApplicationFramework.Foundation.Data): units of work and transactions.
// The repositories behind them keep their objects in memory, so a change is visible at once; a transaction only records
// whether it was committed.
using System;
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
