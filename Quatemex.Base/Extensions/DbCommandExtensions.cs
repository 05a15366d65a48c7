/*
 * Builds parameters through the command's own factory method, so each parameter's type matches the
 * command's provider; AddParameter also attaches the new parameter to the command's Parameters
 * collection.
 */
namespace Quatemex.Base.Extensions {

    using System.Data.Common;

    public static class DbCommandExtensions {

        public static DbParameter CreateParameter(this DbCommand command, string parameterName, object value) {
            var param = command.CreateParameter();

            param.ParameterName = parameterName;
            param.Value = value;

            return param;
        }

        public static void AddParameter(this DbCommand command, string parameterName, object value) {
            var param = command.CreateParameter(parameterName, value);
            command.Parameters.Add(param);
        }
    }
}
