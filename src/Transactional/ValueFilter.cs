namespace Sage.Data.Pervasive.Transactional {
    public enum FilterCompareOperator {
        EQUAL,
        NOTEQUAL,
        GREATERTHAN,
        NOTLESSTHAN,
        LESSTHAN,
        NOTGREATERTHAN,
        LIKE,
        NOTLIKE
    }

    // How a filter joins the one after it.
    public enum FilterConnector {
        NOCONNECTOR,
        ANDCONNECTOR,
        ORCONNECTOR
    }

    // SQL compares strings with case; NOCASE without.
    public enum StringCompareOperator {
        SQL,
        NOCASE
    }

    // One condition on a record's field, set by the library's caller. When _valueIsFieldNumber is
    // set, _value is the number of the field to compare with.
    public class ValueFilter {
        public int _fieldNumber;
        public object _value;
        public FilterConnector _connector;
        public FilterCompareOperator _compareOperator;
        public StringCompareOperator _stringCompareOperator;
        public bool _valueIsFieldNumber;
    }
}
