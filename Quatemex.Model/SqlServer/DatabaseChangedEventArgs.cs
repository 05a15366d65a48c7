/*
 * Carries the newest entity a database listener has seen to DatabaseChanged subscribers.
 */
using System;
using Quatemex.Model.Advanced.Entities;

namespace Quatemex.Model.SqlServer
{
        public class DatabaseChangedEventArgs<TEntity>:EventArgs where TEntity:class,IEntity<long>
        {
                public DatabaseChangedEventArgs(TEntity entry)
                {
                        LastEntry = entry;
                }
                public TEntity LastEntry { get; }
        }
}
