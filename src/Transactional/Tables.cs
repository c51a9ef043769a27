/*
 * Maps a numeric field type code to its symbolic name as a static lookup that needs no instance or
 * engine state.
 */
using System;
using System.Data.Common;

namespace Sage.Data.Pervasive.Transactional {
    public sealed class Tables {
        // Returns the field type code as a string
        //
        // Returns: The field type as a string.
        public static string FieldTypeToString(short type) {
            // Codes 0 through 10 each map to one name; any other value, negative or above 10,
            // throws InvalidCastException carrying the code, e.g. 11 gives "Invalid field type:
            // type=11".
            switch (type) {
                case 0:
                    return "X_ALPHA";
                case 1:
                    return "X_NUMERIC";
                case 2:
                    return "X_CHECKBOX";
                case 3:
                    return "X_DATE";
                case 4:
                    return "X_TIME";
                case 5:
                    return "X_PHONE";
                case 6:
                    return "X_SOCSEC";
                case 7:
                    return "X_RADIO";
                case 8:
                    return "X_LIST";
                case 9:
                    return "X_COMBO";
                case 10:
                    return "X_BINARY";
                default:
                    throw new InvalidCastException(string.Format("Invalid field type: type={0}", type));
            }
        }
    }
}
