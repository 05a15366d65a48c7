// Stand-in for SQL Server, which no machine here has: SQL Server's COUNT_BIG, which Entity
// Framework emits as BigCount for LongCount and SQLite's provider passes on unchanged.
using System.Data.SQLite;

namespace SqlServerStandIn
{
    [SQLiteFunction(Name = "BigCount", Arguments = 1, FuncType = FunctionType.Aggregate)]
    internal sealed class BigCountFunction : SQLiteFunction
    {
        public override void Step(object[] args, int stepNumber, ref object contextData)
        {
            if (args[0] != null && !(args[0] is System.DBNull))
                contextData = (long)(contextData ?? 0L) + 1;
        }

        public override object Final(object contextData) => contextData ?? 0L;
    }
}
