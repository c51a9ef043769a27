/*
 * Keeps an ordered list of client-side value filters and decides whether a buffered record passes
 * them; XioRecord's FetchNext and FetchPrevious check InUse and then call EvaluateRecord until a
 * record passes. The Get methods turn a filter's operator, string mode and connector into numeric
 * TS codes whose value sets overlap, so a code means something only for the method that returned
 * it.
 */
using System;
using System.Collections;
using Sage.Data.Pervasive;

namespace Sage.Data.Pervasive.Transactional
{
	public class FilterManager
	{
		private const int TS_NO_OP = 0;
		private const int TS_GREATER_THAN = 1;
		private const int TS_LESS_THAN = 2;
		private const int TS_NOT_EQUAL = 3;
		private const int TS_GREATER_THAN_OR_EQUAL_TO = 4;
		private const int TS_LESS_THAN_OR_EQUAL_TO = 5;
		private const int TS_EQUAL = 1;
		private const int TS_EQUAL_NOCASE = 0;
		private const int TS_AND = 1;
		private const int TS_OR = 2;

		private ArrayList _filters;
		private bool _inUse;
		private int _trainingWheels;

		public FilterManager()
		{
			_trainingWheels = 0;
			_inUse = false;
			_filters = new ArrayList();
		}
		/// <summary>
		/// While training wheels remain, each call returns true, clears _inUse and uses up one
		/// count. After AddTrainingWheels(2), the next two calls return true and later calls return
		/// false until AddFilter runs again.
		/// </summary>
		public bool InUse()
		{
			if (_trainingWheels > 0)
			{
				_inUse = false;
				_trainingWheels--;
				return true;
			}

			return _inUse;
		}
		public void ClearFilter()
		{
			_inUse = false;
			_filters = new ArrayList();
		}
		/// <summary>
		/// EvaluateRecord casts each entry to ValueFilterInternal, so callers must pass that
		/// subtype, as XioRecord.AddFilter does.
		/// </summary>
		public void AddFilter(ValueFilter filter)
		{
			_inUse = true;
			if (_filters == null)
			{
				_filters = new ArrayList();
			}
			_filters.Add(filter);
		}
		public void AddTrainingWheels(int count)
		{
			_trainingWheels = count;
		}
		/// <summary>
		/// An AND filter starts a group that takes in each following filter up to and including the
		/// first one without an AND connector. Every member of the group is evaluated and ANDed,
		/// and the group is then ORed into the result. For A(AND), B(AND), C(OR), D the result is
		/// (A &amp;&amp; B &amp;&amp; C) || D. The loop stops once the result is true, and an empty
		/// list returns false.
		/// </summary>
		public bool EvaluateRecord(IRawDataAccess record)
		{
			bool earlyExit = true;
			int filterIndex;
			ValueFilterInternal filter;
			bool result = false;
			for (filterIndex = 0; filterIndex < _filters.Count; filterIndex++)
			{
				filter = (ValueFilterInternal)_filters[filterIndex];
				if (filter._connector == FilterConnector.ANDCONNECTOR)
				{
					bool andResult = filter.EvaluateFilter(record);
					if (filter._connector == FilterConnector.ANDCONNECTOR)
					{
						while (true)
						{
							filterIndex++;
							if (filterIndex >= _filters.Count)
							{
								break;
							}
							filter = (ValueFilterInternal)_filters[filterIndex];
							andResult = (filter.EvaluateFilter(record) && andResult);
							if (filter._connector != FilterConnector.ANDCONNECTOR)
							{
								break;
							}
						}
					}
					result = (andResult || result);
					if (result == earlyExit)
					{
						break;
					}
				}
				else
				{
					result = (filter.EvaluateFilter(record) || result);
					if (result == earlyExit)
					{
						break;
					}
				}
			}

			return result;
		}
		/// <summary>
		/// EQUAL, LIKE, NOTLIKE and any other operator fall through to TS_NO_OP, as a null filter
		/// does.
		/// </summary>
		public int GetComparisonOperator(ValueFilter valueFilter)
		{
			if (valueFilter == null)
			{
				return TS_NO_OP;
			}
			else
			{
				switch (valueFilter._compareOperator) 
				{ 
					case FilterCompareOperator.NOTEQUAL:
						return TS_NOT_EQUAL;
					case FilterCompareOperator.GREATERTHAN:
						return TS_GREATER_THAN;
					case FilterCompareOperator.NOTLESSTHAN:
						return TS_GREATER_THAN_OR_EQUAL_TO;
					case FilterCompareOperator.LESSTHAN:					
						return TS_LESS_THAN;
					case FilterCompareOperator.NOTGREATERTHAN:
						return TS_LESS_THAN_OR_EQUAL_TO;
				}
			}
			return TS_NO_OP;
		}
		/// <summary>
		/// SQL gives the case-sensitive TS_EQUAL (1) and NOCASE gives TS_EQUAL_NOCASE (0); null or
		/// any other mode gives TS_EQUAL.
		/// </summary>
		public int GetStringComparisonOperator(ValueFilter valueFilter)
		{
			int ts_stringcomp_op = TS_EQUAL;
			if (valueFilter == null)
			{
				return TS_EQUAL;
			}
			switch (valueFilter._stringCompareOperator) 
			{ 
				case StringCompareOperator.SQL:
					ts_stringcomp_op = TS_EQUAL;
					break;
				case StringCompareOperator.NOCASE:
					ts_stringcomp_op = TS_EQUAL_NOCASE;
					break;
			}
			return ts_stringcomp_op;
		}
		public int GetConnector(ValueFilter valueFilter)
		{
			int tsConnector = TS_NO_OP;
			if (valueFilter == null)
			{
				return TS_NO_OP;
			}
			switch (valueFilter._connector) 
			{ 
				case FilterConnector.NOCONNECTOR:
					tsConnector = TS_NO_OP;
					break;
				case FilterConnector.ANDCONNECTOR:
					tsConnector = TS_AND;
					break;
				case FilterConnector.ORCONNECTOR:
					tsConnector = TS_OR;
					break;
			}
			return tsConnector;
		}
	}
}
