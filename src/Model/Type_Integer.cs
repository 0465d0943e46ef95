/*
 * Implementations of massType, each mapping one column type to three text forms: str() gives a
 * short name that includes any size parameter, kiraType() a broader type name, and sqlType() a SQL
 * column type. The integer and string types choose their SQL type from a size field by range tests
 * checked in order.
 */
namespace MassSHARD.Model
{
    public class Type_Integer : massType
    {
        public int Bits;

        public Type_Integer(int bt)
        {
            Bits = bt;
        }

        public string str()
        {
            return "int" + Bits;
        }

        public string kiraType()
        {
            return "int";
        }

        /// <summary>
        /// The largest case is tested first: Bits 40 gives BIGINT(64), 8 or below gives TINYINT, 9
        /// to 16 gives SMALLINT, and 17 to 24 gives MEDIUMINT. Values from 25 to 32 fall through to
        /// INT(32), and zero or negative values give TINYINT.
        /// </summary>
        public string sqlType()
        {
            if (Bits > 32)
                return "BIGINT(64)";

            if (Bits <= 8)
                return "TINYINT(32)";

            if (Bits <= 16)
                return "SMALLINT(32)";

            if (Bits <= 24)
                return "MEDIUMINT(32)";

            return "INT(32)";
        }
    }

    public class Type_Boolean : massType
    {
        public string str()
        {
            return "bool";
        }

        public string kiraType()
        {
            return "bool";
        }

        public string sqlType()
        {
            return "TINYINT(1)";
        }
    }

    public class Type_Real : massType
    {
        public string str()
        {
            return "real";
        }

        public string kiraType()
        {
            return "real";
        }

        public string sqlType()
        {
            return "DOUBLE";
        }
    }

    public class Type_Key : massType
    {
        public string str()
        {
            return "key";
        }

        /// <summary>
        /// Keys are reported as string here, while sqlType stores them in a BIGINT(64) column.
        /// </summary>
        public string kiraType()
        {
            return "string";
        }

        public string sqlType()
        {
            return "BIGINT(64)";
        }
    }

    public class Type_DateTime : massType
    {
        public string str()
        {
            return "datetime";
        }

        public string kiraType()
        {
            return "string";
        }

        public string sqlType()
        {
            return "DATETIME";
        }
    }

    public class Type_String : massType
    {
        public int MaxString;

        public Type_String( int ms )
        {
            MaxString = ms;
        }

        public string str()
        {
            return "string" + MaxString;
        }

        public string kiraType()
        {
            return "string";
        }

        /// <summary>
        /// Zero means no limit and gives LONGTEXT; otherwise the thresholds ascend, so 10 gives
        /// CHAR(10), 100 gives VARCHAR(100), 200 gives TINYTEXT and 1000 gives TEXT.
        /// </summary>
        public string sqlType()
        {
            if (MaxString == 0)
                return "LONGTEXT"; // default

            if (MaxString < 16)
                return "CHAR(" + MaxString + ")";

            if (MaxString < 128)
                return "VARCHAR(" + MaxString + ")";

            if (MaxString < 256)
                return "TINYTEXT";

            if (MaxString < 16000)
                return "TEXT";

            if (MaxString < 16000000)
                return "MEDIUMTEXT";

            return "LONGTEXT";
        }
    }
}
