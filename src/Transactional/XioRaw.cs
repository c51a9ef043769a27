using System;
using Sage.Data.Pervasive;
using System.Runtime.CompilerServices;

namespace Sage.Data.Pervasive.Transactional
{
	// Interface Requirement for Value filter
	abstract public class IRawDataAccess
	{
		abstract unsafe public void GetRawField(int fieldNumber, x_value_def * valueDef);
	}

	//This is simply a quick encapsulation of the xio_fld_def
	public sealed class SimpleFieldDefinition
	{
		public int type;
		public int text;
		public int @decimal;
		public int sgned;
		public int bytes;
		public int month_year;
		public int formatted;
		public int sectionnum;
		public int fieldcode;

		unsafe public SimpleFieldDefinition(xio_fld_def * def)
		{
			Initialize(def);
		}
		public SimpleFieldDefinition()
		{
			type = 0;
			text = 0;
			@decimal = 0;
			sgned = 0;
			bytes = 0;
			month_year = 0;
			formatted = 0;
			sectionnum = 0;
			fieldcode = 0;
		}

		unsafe public void Initialize(xio_fld_def * def)
		{
			type = (*def).field_type;
			text = (*def).alpha_sensitive;
			@decimal = (*def).bcd_sensitive;
			sgned = (*def).signed;
			bytes = (*def).field_stored_len;
			month_year = (*def).date_flg_1;
			formatted = (*def).print_flags;
			sectionnum = (*def).section_num;
			fieldcode = (*def).field_code;
		}


	}

	public partial class ValueFilterInternal : ValueFilter
	{
		/// <summary>
		/// Win32 values for the user default locale and a case-insensitive comparison.
		/// </summary>
		private const uint LOCALE_USER_DEFAULT = 0x0400;
		private const uint NORM_IGNORECASE = 0x00000001;

		private x_value_def _c_value;
		private int _otherFieldNumber;
		private SimpleFieldDefinition _fieldDefinition;
		private SQLRegex _expression;
		
		public ValueFilterInternal(ValueFilter filter)
		{
			_fieldNumber = filter._fieldNumber;
			_value = filter._value;
			_connector = filter._connector;
			_compareOperator = filter._compareOperator;
			_stringCompareOperator = filter._stringCompareOperator;
			_valueIsFieldNumber = filter._valueIsFieldNumber;
			// -1 means the value is not taken from another field.
			_otherFieldNumber = -1;			
		}
		public ValueFilterInternal()
		{
			_otherFieldNumber = -1;
			_fieldDefinition = null;
			_expression = null;
		}
		public void SetFieldDefinition(SimpleFieldDefinition def)
		{
			_fieldDefinition = def;
		}

		private bool CompareDates(int year1, int month1, int day1, int year2, int month2, int day2)
		{
			// The weights put the year difference ahead of the month and the month ahead of the
			// day, so the sign follows the most significant part that differs. For example
			// 2020-03-05 against 2020-02-28 gives 0*10000 + 1*100 + (5-28) = 77, which is greater.
			return InterpretResult((year1-year2)*10000 + (month1-month2)*100 + (day1-day2));
		}

		private bool CompareTimes(int hour1,int minute1,int second1, 
									int hundredth1,int hour2, int minute2, int second2, int hundredth2)
		{
			// Same weighting for times. For example 10:00:00.00 against 09:59:59.99 gives 1000000
			// - 590000 - 5900 - 99 = 404001, which is greater.
			return InterpretResult((hour1-hour2)*1000000 + (minute1-minute2)*10000 
				+ (second1-second2)*100 + (hundredth1-hundredth2));
		}
		private bool CompareNumbers( double number1, double number2 )
		{
			// this scales the number down to less precision because
			// with double there is a -.00000001 and .999999999999  These are the
			// same number and must be scaled and then truncated again for a correct
			// answer.
			number1 = System.Math.Floor(number1*10000000.0)*.0000001;
			// Both values are scaled alike and compared whole, so 2.9 and 2.1 differ while values
			// that agree to seven decimal places are equal.
			number2 = System.Math.Floor(number2*10000000.0)*.0000001;
			return InterpretResult(number1.CompareTo(number2));
		}

		private unsafe bool CompareStrings(sbyte* string1, sbyte* string2) 
		{
			if (_compareOperator != FilterCompareOperator.LIKE && _compareOperator != FilterCompareOperator.NOTLIKE)
			{	
				int result = 0;
				int len2;
				int len1 = (int)NativeMethods.strlen(string1);
				
				len2 = (int)NativeMethods.strlen(string2);
				uint iStringCompareOption = 0;
				// Only the SQL mode compares case-sensitively; every other mode ignores case.
				if (_stringCompareOperator != StringCompareOperator.SQL)
				{
					iStringCompareOption = NORM_IGNORECASE;
				}
				result = NativeMethods.CompareStringA(LOCALE_USER_DEFAULT, iStringCompareOption, string1, len1, string2, len2);
				// This is an out of bounds thing just for the sake of CompareStringA's return codes
				if (result == 1)
					 result = -1;
				if (result == 2)
					 result = 0;
				if (result == 3)
					 result = 1;
				return InterpretResult(result);
			}

			bool expression = _compareOperator == FilterCompareOperator.LIKE;
			uint i;
			if (GetLikePattern() != null && GetLikePattern().SimplePattern())
			{
				bool found;
				i = NativeMethods.strlen(string2);
				// Temporarily overwrites the trailing % with a terminator, and the search starts
				// past the leading %. So "%abc%" searches for "abc". This writes into the caller's
				// buffer.
				string2[i-1] = 0;

				found = (NativeMethods.strstr(string1, string2+1) != null);

				// Puts the % back where the terminator was placed, restoring the pattern buffer.
				string2[NativeMethods.strlen(string2)] = (sbyte)'%';

				if (expression)
					return found;
				return !found;
			}
			else if (GetLikePattern() != null)
			{
				bool result = GetLikePattern().Match(string1);
				if (expression)
					return result;
				return !result;
			}

			return false;
		}

		private bool CompareShort(short short1, short short2)
		{
			int result = short1 - short2;
			return InterpretResult(result);

		}

		/// <summary>
		/// Maps a signed difference to the filter's operator. Any operator not listed here,
		/// including LIKE, yields false.
		/// </summary>
		private bool InterpretResult(int result)
		{

			bool rvalue;

			// result < 0 is less than
			// result = 0 is equal to
			// result > 0 is greater than
			rvalue = false;

			switch (_compareOperator)
			{
				case FilterCompareOperator.EQUAL:
					// Equal so < and > operators fail
					rvalue = (result == 0);
					break;
				case FilterCompareOperator.NOTEQUAL:
					// not equal so < and > are ok
					rvalue = (result != 0) ? true : false;
					break;
				case FilterCompareOperator.GREATERTHAN:
					// equal, so < , <=  will fail, > will not
					rvalue = (result > 0);
					break;
				case FilterCompareOperator.NOTLESSTHAN:
					// == and > will pass, < will fail
					rvalue = (result < 0) ? false : true;
					break;
				case FilterCompareOperator.LESSTHAN:
					// less than so > , >= will fail
					rvalue = (result < 0);
					break;
				case FilterCompareOperator.NOTGREATERTHAN:	
					// == and < will pass, > will fail
					rvalue = (result > 0) ? false : true;
					break;
			}

			return rvalue;
		}

	}
}
