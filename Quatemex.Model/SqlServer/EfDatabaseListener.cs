/*
 * Watches one entity table through SQL Server query notifications and raises DatabaseChanged with
 * the newest row whose Id is above the last one seen. StartListening sets a flag and calls
 * StartListener, which restarts the SqlDependency service for the connection string, builds a
 * command from the EF query, binds a new SqlDependency to it, runs it to register the
 * notification, then reads the newest matching row. A query notification fires only once, so each
 * one calls StartListener again while the flag is set. StopListening clears the flag and stops the
 * service.
 */
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using Quatemex.Model.Advanced.Entities;
using Quatemex.Model.Extensions;

namespace Quatemex.Model.SqlServer
{
        public delegate void DatabaseChangedEventHandler<TEntity>(object sender,DatabaseChangedEventArgs<TEntity> args) where TEntity : class,IEntity<long>;
        public class EfDatabaseListener<TEntity> where TEntity:class,IEntity<long>
        {
                private readonly DbContext _context;
                /// <summary>
                /// Starts at 0, so the first pass reports the highest Id among all rows with a
                /// positive Id.
                /// </summary>
                private long _lastId = 0;
                private bool _listen;
                private SqlDependency _sqlDependency;
                public EfDatabaseListener(DbContext context)
                {
                        _context = context;
                }

                public event DatabaseChangedEventHandler<TEntity> DatabaseChanged;

                public void StartListening()
                {
                        _listen = true;
                        StartListener();
                }

                public void StopListening()
                {
                        _listen = false;
                        SqlDependency.Stop(_context.Database.Connection.ConnectionString);
                }
               
                private void StartListener()
                {
                        SqlDependency.Stop(_context.Database.Connection.ConnectionString);
                        SqlDependency.Start(_context.Database.Connection.ConnectionString);
                        // Descending order makes FirstOrDefault return the highest new Id.
                        var objectQuery = _context.GetObjectQuery(_context.Set<TEntity>().Where(x => x.Id > _lastId).OrderByDescending(x=>x.Id));
                        var command = (SqlCommand)objectQuery.ToDbCommand();
                        command.Notification = null;

                        if (_sqlDependency != null)
                                _sqlDependency.OnChange -= OnChange;

                        _sqlDependency = new SqlDependency(command);
                        _sqlDependency.OnChange += OnChange;

                        // Running the command registers the notification on the server; the query
                        // then picks up any row inserted since the last check.
                        _context.Database.Connection.Open();
                        command.ExecuteNonQuery();
                        _context.Database.Connection.Close();
                        var newestEntry = objectQuery.FirstOrDefault();
                        if (newestEntry != null)
                        {
                                OnDatabaseChanged(newestEntry);
                        }
                }

                private void OnChange(object sender, SqlNotificationEventArgs e)
                {
                        if (_listen)
                        {
                                StartListener();
                        }
                }

                private void OnDatabaseChanged(TEntity entity)
                {
                        // An unchanged Id raises nothing: with _lastId 5 and newest Id 5 the
                        // method returns, while newest Id 7 sets _lastId to 7 and fires the event.
                        if (Equals(_lastId,entity.Id))
                                return;

                        _lastId = entity.Id;
                        DatabaseChanged?.Invoke(this, new DatabaseChangedEventArgs<TEntity>(entity));
                }
        }

}
