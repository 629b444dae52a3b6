// Stand-in for the host framework's persistence layer (Ralsatra.ApplicationFramework.Foundation.Data): the unit of work and
// transaction interfaces (the host's database stand-in, Ident.Infrastructure's ObjectModel/Persistence.cs, implements them),
// and PersistenceException with the helpers that find it among exceptions.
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
