using System;
using Sage.Data.Pervasive;

namespace Sage.Data.Pervasive.Transactional
{
	public partial class ValueFilterInternal
	{
		private bool _valueConverted;

		/// <summary>
		/// Reads the filter's field from the record and compares it, by the field's type, with the
		/// filter's value or, when the value is a field number, with that field of the same record.
		/// </summary>
		public unsafe bool EvaluateFilter(IRawDataAccess record)
		{
			if (!_valueConverted)
			{
				ConvertValue();
				_valueConverted = true;
			}

			x_value_def field;
			x_value_def other;
			record.GetRawField(_fieldNumber, &field);
			fixed (x_value_def* filterValue = &_c_value)
			{
				x_value_def* value = filterValue;
				if (_valueIsFieldNumber)
				{
					record.GetRawField(_otherFieldNumber, &other);
					value = &other;
				}

				switch (_fieldDefinition.type)
				{
					case 0:
					case 5:
						return CompareStrings(field.alpha, value->alpha);
					case 2:
						return CompareShort(field.checkbox, value->checkbox);
					case 3:
						return CompareDates(field.year, field.month, field.day, value->year, value->month, value->day);
					case 4:
						return CompareTimes(field.hours, field.minutes, field.seconds, field.hundredths,
							value->hours, value->minutes, value->seconds, value->hundredths);
					default:
						return CompareNumbers(field.number, value->number);
				}
			}
		}

		// Puts the filter's value into the engine's value layout for the field's type, as the
		// record's fields arrive; a value that names a field becomes the other field's number.
		private unsafe void ConvertValue()
		{
			if (_valueIsFieldNumber)
			{
				_otherFieldNumber = Convert.ToInt32(_value);
				return;
			}

			fixed (x_value_def* value = &_c_value)
			{
				switch (_fieldDefinition.type)
				{
					case 0:
					case 5:
						Module.CopyToAnsiBuffer(Convert.ToString(_value), value->alpha, 81);
						break;
					case 2:
						value->checkbox = (short)(Convert.ToBoolean(_value) ? 1 : 0);
						break;
					case 3:
					case 4:
						DateTime date = Convert.ToDateTime(_value);
						value->year = (short)date.Year;
						value->month = (short)date.Month;
						value->day = (short)date.Day;
						value->hours = (short)date.Hour;
						value->minutes = (short)date.Minute;
						value->seconds = (short)date.Second;
						value->hundredths = (short)(date.Millisecond / 10);
						break;
					default:
						// Numbers with decimal places are stored as whole numbers.
						value->number = Convert.ToDouble(_value) * Math.Pow(10, _fieldDefinition.@decimal);
						break;
				}
			}
		}

		// The LIKE pattern of the filter's value, made once.
		private unsafe SQLRegex GetLikePattern()
		{
			if (_expression == null)
			{
				fixed (x_value_def* value = &_c_value)
				{
					_expression = new SQLRegex(value->alpha);
				}
			}
			return _expression;
		}
	}
}
