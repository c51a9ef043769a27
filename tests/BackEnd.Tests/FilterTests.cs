/*
 * Tests the SQLRegex LIKE matcher directly on ANSI strings, then value filters end to end. Read
 * opens a fresh file of Data.Items and adds the filters to record 0. It lists the names that
 * FetchNext reaches from the start of key 0 and those FetchPrevious reaches from its end. The last
 * tests check the number codes FilterManager gives for compare operators, string comparisons and
 * connectors, including for a null filter.
 */
using System;
using System.Runtime.InteropServices;
using Sage.Data.Pervasive;
using Sage.Data.Pervasive.Transactional;
using Xunit;

namespace BackEnd.Tests
{
    public class FilterTests
    {
        /// <summary>
        /// Match reads a sbyte pointer, so the text is copied into unmanaged ANSI memory and freed
        /// even when Match throws.
        /// </summary>
        static unsafe bool Like(SQLRegex regex, string text)
        {
            IntPtr ansi = Marshal.StringToHGlobalAnsi(text);
            try
            {
                return regex.Match((sbyte*) ansi);
            }
            finally
            {
                Marshal.FreeHGlobal(ansi);
            }
        }

        /// <summary>
        /// The pattern buffer is freed as soon as the constructor returns, so every later Match
        /// works only from what SQLRegex took during construction.
        /// </summary>
        static unsafe SQLRegex Pattern(string pattern)
        {
            IntPtr ansi = Marshal.StringToHGlobalAnsi(pattern);
            try
            {
                return new SQLRegex((sbyte*) ansi);
            }
            finally
            {
                Marshal.FreeHGlobal(ansi);
            }
        }

        /// <summary>
        /// % matches any run, even an empty one, and _ matches exactly one character. The pattern
        /// must cover the whole text, so a_ fails on abc. [..] and [^..] match one character inside
        /// or outside a set or range, and a leading - in a set is literal. [[a matches [a, %% is a
        /// literal %, and an empty pattern does not match a.
        /// </summary>
        [Theory]
        [InlineData("%", "", true)]
        [InlineData("a%c", "abbbc", true)]
        [InlineData("a_c", "abc", true)]
        [InlineData("a_", "abc", false)]
        [InlineData("a_", "ab", true)]
        [InlineData("[abc]x", "bx", true)]
        [InlineData("[abc]x", "dx", false)]
        [InlineData("[^abc]x", "dx", true)]
        [InlineData("[^abc]x", "ax", false)]
        [InlineData("[a-c]%", "cat", true)]
        [InlineData("[a-c]%", "dog", false)]
        [InlineData("[-x]", "-", true)]
        [InlineData("[[a", "[a", true)]
        [InlineData("100%%", "100%", true)]
        [InlineData("", "a", false)]
        public void MatchesLikePatterns(string pattern, string text, bool expected)
        {
            Assert.Equal(expected, Like(Pattern(pattern), text));
        }

        [Fact]
        public unsafe void AnUnclosedBracketEndsWithThePattern()
        {
            // The bytes after the terminator are not part of the pattern.
            fixed (byte* pattern = new byte[] { (byte) 'a', (byte) '[', (byte) '^', (byte) 'b', 0, (byte) 'c', (byte) ']', 0 })
            {
                // Ending at the zero byte, [^b still works as a set, and c is not b, so ac
                // matches.
                Assert.True(Like(new SQLRegex((sbyte*) pattern), "ac"));
            }
        }

        [Fact]
        public void AnswersTheSameAfterAnEarlierMatch()
        {
            SQLRegex regex = Pattern("a_c");
            // The failed match on ab must leave nothing behind that changes the answer for abc.
            Assert.False(Like(regex, "ab"));
            Assert.True(Like(regex, "abc"));
        }

        [Fact]
        public void OnlyPercentTextPercentIsSimple()
        {
            // SimplePattern is true only for %text% with no other wildcard; a _ inside or a
            // missing leading % makes it false.
            Assert.True(Pattern("%abc%").SimplePattern());
            Assert.False(Pattern("%a_c%").SimplePattern());
            Assert.False(Pattern("abc%").SimplePattern());
        }

        /// <summary>
        /// By default a filter has no connector and uses the case-sensitive SQL string comparison.
        /// </summary>
        static ValueFilter Filter(int field, FilterCompareOperator compare, object value,
            FilterConnector connector = FilterConnector.NOCONNECTOR, StringCompareOperator strings = StringCompareOperator.SQL)
        {
            return new ValueFilter
            {
                _fieldNumber = field,
                _value = value,
                _compareOperator = compare,
                _connector = connector,
                _stringCompareOperator = strings,
            };
        }

        // The names that FetchNext gives under the filters, from the start of key 0, and those that
        // FetchPrevious gives from its end.
        static string[] Read(params ValueFilter[] filters)
        {
            TsioDataFile file = Data.OpenTsio(Data.Write(Data.Items));
            IVirtualRecord record = file.Data.GetRecord(0);
            foreach (ValueFilter filter in filters)
            {
                record.AddFilter(filter);
            }
            string forward = Data.Names(record, () => record.FetchNext(0, false));
            // Names calls FetchPrevious before reading any name, so the record FetchLast lands on
            // is never in the backward list; Davis, last by name, never appears there.
            record.FetchLast(0, false);
            string backward = Data.Names(record, () => record.FetchPrevious(0, false));
            file.Close();
            return new[] { forward, backward };
        }

        [Fact]
        public void OrsAnAndGroupWithAnotherFilter()
        {
            // This reads as (QTY > 2.5 AND ACTIVE) OR NAME = Davis. Baker 2.9 and Clark 7 are
            // active, and Davis passes the last filter. Adams, 2.1 and inactive, fails both.
            Assert.Equal(new[] { "Baker Clark Davis", "Clark Baker" }, Read(
                Filter(1, FilterCompareOperator.GREATERTHAN, 2.5, FilterConnector.ANDCONNECTOR),
                Filter(2, FilterCompareOperator.EQUAL, true, FilterConnector.ORCONNECTOR),
                Filter(0, FilterCompareOperator.EQUAL, "Davis")));
        }

        [Fact]
        public void ComparesAlphaWithAndWithoutCase()
        {
            // SQL comparison keeps case, so baker finds nothing, while NOCASE finds Baker.
            // NOTLESSTHAN C keeps names sorting at or after C: Clark and Davis.
            Assert.Equal("", Read(Filter(0, FilterCompareOperator.EQUAL, "baker"))[0]);
            Assert.Equal("Baker", Read(Filter(0, FilterCompareOperator.EQUAL, "baker", strings: StringCompareOperator.NOCASE))[0]);
            Assert.Equal("Clark Davis", Read(Filter(0, FilterCompareOperator.NOTLESSTHAN, "C"))[0]);
        }

        [Fact]
        public void ComparesNumbersWithTheirDecimals()
        {
            // 2.1 is scaled by the field's decimal places, as the stored values are, so Adams and
            // Davis compare equal. NOTEQUAL leaves Baker 2.9 and Clark 7.
            Assert.Equal("Adams Davis", Read(Filter(1, FilterCompareOperator.EQUAL, 2.1))[0]);
            Assert.Equal("Baker Clark", Read(Filter(1, FilterCompareOperator.NOTEQUAL, 2.1))[0]);
        }

        [Fact]
        public void ComparesDatesAndTimes()
        {
            // Before 2024-03-01 are Adams, 2024-02-28, and Davis, 2023-12-31. The time field
            // compares only the time of day, and 500 ms becomes 50 hundredths. So at or before
            // 09:15:30.50 are Adams exactly and Davis at 08:00.
            Assert.Equal("Adams Davis", Read(Filter(3, FilterCompareOperator.LESSTHAN, new DateTime(2024, 3, 1)))[0]);
            Assert.Equal("Adams Davis", Read(Filter(4, FilterCompareOperator.NOTGREATERTHAN, new DateTime(1900, 1, 1, 9, 15, 30, 500)))[0]);
        }

        [Fact]
        public void MatchesLikeAndNotLike()
        {
            // _a% needs a as the second letter, which gives Baker and Davis. %ar% finds only Clark
            // and NOTLIKE gives the rest. %er must end in er, so NOTLIKE drops only Baker.
            Assert.Equal("Baker Davis", Read(Filter(0, FilterCompareOperator.LIKE, "_a%"))[0]);
            Assert.Equal("Clark", Read(Filter(0, FilterCompareOperator.LIKE, "%ar%"))[0]);
            Assert.Equal("Adams Baker Davis", Read(Filter(0, FilterCompareOperator.NOTLIKE, "%ar%"))[0]);
            Assert.Equal("Adams Clark Davis", Read(Filter(0, FilterCompareOperator.NOTLIKE, "%er"))[0]);

            // An escaped % inside %text% is searched for as one %.
            TsioDataFile file = Data.OpenTsio(Data.Write("NAME:0", "5%", "50"));
            IVirtualRecord record = file.Data.GetRecord(0);
            // The pattern is a leading %, then 5, then %% as one %, then a trailing %, so 5%
            // matches and 50 does not.
            record.AddFilter(Filter(0, FilterCompareOperator.LIKE, "%5%%%"));
            Assert.Equal("5%", Data.Names(record, () => record.FetchNext(0, false)));
            file.Close();
        }

        [Fact]
        public void ComparesWithAnotherField()
        {
            // With _valueIsFieldNumber, the 5 names field 5, LIMIT, so QTY is compared with each
            // record's own LIMIT. Adams 2.1 > 2 and Clark 7 > 5 pass. Baker 2.9 and Davis 2.1
            // against a LIMIT of 3 do not.
            ValueFilter filter = Filter(1, FilterCompareOperator.GREATERTHAN, 5);
            filter._valueIsFieldNumber = true;
            Assert.Equal(new[] { "Adams Clark", "Clark Adams" }, Read(filter));
        }

        [Fact]
        public void ClearFilterReadsAllAgain()
        {
            // The xio file is reached through a DataFolder over the written file's directory and
            // is named relative to it.
            XioDataFile file = new XioDataFile(new DataFolder(System.IO.Path.GetDirectoryName(Data.Write(Data.Items)), false));
            file.Open("items.dat", CursorMode.ReadOnly);
            IVirtualRecord record = file.Data.GetRecord(0);
            record.AddFilter(Filter(0, FilterCompareOperator.EQUAL, "Clark"));
            Assert.Equal("Clark", Data.Names(record, () => record.FetchNext(0, false)));
            record.ClearFilter();
            // After FetchDefaults, FetchGE on key 0 returns the first record, Adams. Names fetches
            // before it reads, so it lists only the three records after Adams.
            record.FetchDefaults();
            Assert.True(record.FetchGE(0, false));
            Assert.Equal("Baker Clark Davis", Data.Names(record, () => record.FetchNext(0, false)));
            file.Close();
        }

        /// <summary>
        /// The codes do not follow the enum's order: EQUAL 0, GREATERTHAN 1, LESSTHAN 2, NOTEQUAL
        /// 3, NOTLESSTHAN 4 and NOTGREATERTHAN 5, while LIKE and NOTLIKE give 0.
        /// </summary>
        [Theory]
        [InlineData(FilterCompareOperator.EQUAL, 0)]
        [InlineData(FilterCompareOperator.NOTEQUAL, 3)]
        [InlineData(FilterCompareOperator.GREATERTHAN, 1)]
        [InlineData(FilterCompareOperator.NOTLESSTHAN, 4)]
        [InlineData(FilterCompareOperator.LESSTHAN, 2)]
        [InlineData(FilterCompareOperator.NOTGREATERTHAN, 5)]
        [InlineData(FilterCompareOperator.LIKE, 0)]
        [InlineData(FilterCompareOperator.NOTLIKE, 0)]
        public void ComparisonCodes(FilterCompareOperator compare, int code)
        {
            Assert.Equal(code, new FilterManager().GetComparisonOperator(Filter(0, compare, null)));
        }

        [Fact]
        public void StringComparisonAndConnectorCodes()
        {
            FilterManager manager = new FilterManager();
            // A null filter gives 0 for the comparison and the connector, and 1, the same as SQL,
            // for the string comparison. String codes run opposite to the enum, SQL 1 and NOCASE
            // 0, while connector codes follow it.
            Assert.Equal(0, manager.GetComparisonOperator(null));
            Assert.Equal(1, manager.GetStringComparisonOperator(null));
            Assert.Equal(1, manager.GetStringComparisonOperator(Filter(0, 0, null, strings: StringCompareOperator.SQL)));
            Assert.Equal(0, manager.GetStringComparisonOperator(Filter(0, 0, null, strings: StringCompareOperator.NOCASE)));
            Assert.Equal(0, manager.GetConnector(null));
            Assert.Equal(0, manager.GetConnector(Filter(0, 0, null, FilterConnector.NOCONNECTOR)));
            Assert.Equal(1, manager.GetConnector(Filter(0, 0, null, FilterConnector.ANDCONNECTOR)));
            Assert.Equal(2, manager.GetConnector(Filter(0, 0, null, FilterConnector.ORCONNECTOR)));
        }
    }
}
