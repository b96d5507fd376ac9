/*
 * Collects SqlParameter objects for one command and hands them out as a typed array through
 * ToArray. The list is kept between commands, so callers Clear it before adding a new set.
 */
using System.Collections;
using System.Data.SqlClient;
using System.Data;

namespace BewerbungAddin
{
    public class SqlParams
    {
        private ArrayList sqlParamsList;

        public SqlParams()
        {
            this.sqlParamsList = new ArrayList();
        }

        public SqlParameter Add(string name, object value, System.Data.SqlDbType dbType)
        {
            return Add(name, value, dbType, -1);
        }

        public SqlParameter Add(string name, object value, System.Data.SqlDbType dbType, int size)
        {
            return Add(name, value, dbType, size, System.Data.ParameterDirection.Input);
        }

        /// <summary>
        /// A null name or value, or a size of -1, leaves that parameter property at its default;
        /// the two shorter overloads pass -1 and Input.
        /// </summary>
        public SqlParameter Add(string name, object value, System.Data.SqlDbType dbType, int size, System.Data.ParameterDirection direction)
        {
            SqlParameter param = new SqlParameter();

            if (name != null)
            {
                param.ParameterName = name;
            }

            if (value != null)
            {
                param.Value = value;
            }

            param.SqlDbType = dbType;

            if (size != -1)
            {
                param.Size = size;
            }

            param.Direction = direction;

            this.sqlParamsList.Add(param);
            return param;
        }

        public void Clear()
        {
            this.sqlParamsList.Clear();
        }

        /// <summary>
        /// Returns a new array on each call, in the order the parameters were added.
        /// </summary>
        public SqlParameter[] ToArray()
        {
            return ((SqlParameter[])this.sqlParamsList.ToArray(typeof(SqlParameter)));
        }
    }
}
