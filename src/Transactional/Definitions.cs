/*
 * Public-field value types with no methods or checks, one for each kind of engine definition:
 * file, record, header, key, field, alpha item, security and authorization. Being structs, each is
 * copied whole when assigned or passed, so changing a copy leaves the original as it was. KeyDef
 * and AuthDef hold their field numbers in fixed numbered slots, not arrays.
 */
using System;

namespace Sage.Data.Pervasive.Transactional {
    // Managed copies of the engine's definitions, filled by the Module.Copy*Def functions.
    public struct FileDef {
        /// <summary>
        /// Several fields share one declaration, but each is a separate public field, and in a
        /// default FileDef every string is null.
        /// </summary>
        public string FileDescription, AppAbbr, AppVersion, SecurityID, Password, FileName;
        public char FileType;
        public ushort FileCode, CountyCode, LanguageID, AuthDevelFlags, InternalVersion;
        public bool DctFile;
        public short NumHeaders, NumRecords, NumAltKeys, NumFields, NumSecureDefs, NumAuthDefs;
    }

    public struct RecordDef {
        public string RecordDescription, KeyDescription;
        public short FileCode, RecordNum, NumRangeLevels, NumTotalLevels, OdbcOptions, DpOptions, CountryCode;
        public short StartField, NumFields, NumKeyFields, NumDataFields, WriteOptimize;
        public bool AuditTrail, Attachments, NoReport, ExtendedEditionOnly, CustomRecord;
    }

    public struct HeadDef {
        public string HeaderDescription;
        public short StartField, NumFields, OdbcOptions, DpOptions, CountryCode;
        public bool AuditTrail, NoReport, ExtendedEditionOnly, CustomHeader;
    }

    public struct KeyDef {
        public string KeyDescription;
        public short RecordNum, NumFields, FileCode, NumRangeLevels, NumTotalLevels;
        /// <summary>
        /// Key fields sit in fifteen separate slots, FieldNum1 to FieldNum15, so this struct can
        /// name at most fifteen field numbers for a key.
        /// </summary>
        public short FieldNum1, FieldNum2, FieldNum3, FieldNum4, FieldNum5, FieldNum6, FieldNum7, FieldNum8;
        public short FieldNum9, FieldNum10, FieldNum11, FieldNum12, FieldNum13, FieldNum14, FieldNum15;
        public bool OmitNulls, Duplicates, NoReport, Inactive, CustomKey;
    }

    public struct FieldDef {
        public string FieldName, FieldDescription, FieldType;
        public short ClassType, ClassNum, FieldLength, Code, SectionNum, DescriptionBreak, DefaultWidth;
        public short MinHeadWidth, CountryCode, OdbcOptions, NumericDecimalPlaces, NumericSuppressPlaces;
        public short NumItems, InitialValue, Bytes, SortFlag;
        /// <summary>
        /// The flags are separate bool fields, not a bit mask, so each is set and read on its own.
        /// </summary>
        public bool PrimaryKeyField, Formatted, Miscellaneous, PluralDesc, NoReport, AuditRequired, NoDelete;
        public bool Verify, Required, ExtendedEditionOnly, AlphaRightJustify, AlphaCapitals, AlphaSwitchName;
        public bool AlphaChoice, AlphaOperatorStamp, NumericSigned, NumericPercent, NumericTotal;
        public bool NumericCommas, NumericPrintZero, NumericNonZero, DateMonthYear, DateStamp, TimeElapsed;
        public bool TimeStamp, CustomField, Encrypted;
        public sbyte AlphaTextType;
        /// <summary>
        /// DataType holds a runtime System.Type, the only member in these structs that is not a
        /// string, char, integer, bool or sbyte.
        /// </summary>
        public Type DataType;
    }

    public struct ItemAlpha {
        public string ItemAbbr, ItemDesc;
    }

    public struct SecureDef {
        public string SecureDescription, IndirectSecureFileAbbr;
        public short RecordNum, SecureIDFieldNum, EnabledHeaderNum, EnabledFieldNum, DescFieldNum, IndirectSecureNum;
        public bool Indirect;
    }

    public struct AuthDef {
        public string AuthDescription, SecFileAbbr;
        public short RecordNum, FileCode, AuthType, SecNum, NumFields;
        /// <summary>
        /// Authorization fields get ten slots, FieldNum1 to FieldNum10, five fewer than KeyDef.
        /// </summary>
        public short FieldNum1, FieldNum2, FieldNum3, FieldNum4, FieldNum5, FieldNum6, FieldNum7, FieldNum8;
        public short FieldNum9, FieldNum10;
        public bool MultipleAuthRows, PassAuthAllRows;
    }
}
