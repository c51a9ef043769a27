/*
 * Stands for one record buffer of a file in a data folder, read and written through Module calls
 * keyed by the folder handle, the file number and the record number. Each status is passed to
 * Module.CheckStatus. FetchNext and FetchPrevious also apply client-side filters: they keep
 * reading in the same direction until the FilterManager accepts the buffer or a read returns a
 * nonzero status. GetRawField is how those filters read field values from the current buffer.
 */
using System;
using System.Collections;
using Sage.Data.Pervasive;

namespace Sage.Data.Pervasive.Transactional
{
	public sealed class XioRecord : IRawDataAccess, IVirtualRecord
	{
		private IVirtualDataFolder m_df;
		private int m_fileNum;
		private int m_recNum;
		private IVirtualDictionary m_dict;
		private Hashtable m_fields;
		private FilterManager m_filterManager;

		/// <summary>
		/// Reads m_df.Handle on every use, so after Initialize the calls go to the new folder.
		/// </summary>
		private unsafe void* DataFolder
		{
			get
			{
				IntPtr handle = m_df.Handle;
				return handle.ToPointer();
			}
		}

		public XioRecord(IVirtualDataFolder df, int fileNum, int recNum, IVirtualDictionary dict)
		{
			m_df = df;
			m_fileNum = fileNum;
			m_recNum = recNum;
			m_dict = dict;
			m_fields = new Hashtable(4000, 0.1f);
			// Initialize leaves this manager in place, so added filters stay when XioData
			// re-points the record.
			m_filterManager = new FilterManager();
		}

		public void Initialize(IVirtualDataFolder df, int fileNum, int recNum, IVirtualDictionary dict)
		{
			m_df = df;
			m_fileNum = fileNum;
			m_recNum = recNum;
			m_dict = dict;
		}

		/// <summary>
		/// Returns whatever Module.CheckStatus returns for the status; the two-argument overload
		/// passes 0 as dupKey.
		/// </summary>
		private bool HandleError(int status, short dupKey, bool throwExceptionOnInvalidKey)
		{
			return Module.CheckStatus(status, dupKey, throwExceptionOnInvalidKey);
		}

		private bool HandleError(int status, bool throwExceptionOnInvalidKey)
		{
			return Module.CheckStatus(status, 0, throwExceptionOnInvalidKey);
		}

		public int RecordNum
		{
			get
			{
				return m_recNum;
			}
		}

		public IVirtualDictionary Dictionary
		{
			get
			{
				return m_dict;
			}
		}

		public unsafe bool FetchNext(int keyNum, bool doLock)
		{
			int status;
			// The key number is narrowed to short, so values outside the short range wrap.
			short key = (short)keyNum;
			status = Module.ReadNext(DataFolder, (short)m_fileNum, (short)m_recNum, key, doLock);
			// InUse is called once per fetch, which uses up one training-wheel count if any
			// remain. A nonzero status ends the loop, and that status is what HandleError
			// receives.
			if (m_filterManager.InUse())
			{
				while (!m_filterManager.EvaluateRecord(this))
				{
					status = Module.ReadNext(DataFolder, (short)m_fileNum, (short)m_recNum, key, doLock);
					if (status != 0)
					{
						break;
					}
				}
			}
			return HandleError(status, true);
		}

		public unsafe bool FetchPrevious(int keyNum, bool doLock)
		{
			int status;
			short key = (short)keyNum;
			status = Module.ReadPrevious(DataFolder, (short)m_fileNum, (short)m_recNum, key, doLock);
			// Mirrors FetchNext, reading backwards until the filter accepts a record or a read
			// fails.
			if (m_filterManager.InUse())
			{
				while (!m_filterManager.EvaluateRecord(this))
				{
					status = Module.ReadPrevious(DataFolder, (short)m_fileNum, (short)m_recNum, key, doLock);
					if (status != 0)
					{
						break;
					}
				}
			}
			return HandleError(status, true);
		}

		/// <summary>
		/// This read and the other positioned reads return the engine's record without applying
		/// client-side filters.
		/// </summary>
		public unsafe bool FetchFirst(int keyNum, bool doLock)
		{
			int status = Module.ReadFirst(DataFolder, (short)m_fileNum, (short)m_recNum, (short)keyNum, doLock);
			return HandleError(status, true);
		}

		public unsafe bool FetchLast(int keyNum, bool doLock)
		{
			int status = Module.ReadLast(DataFolder, (short)m_fileNum, (short)m_recNum, (short)keyNum, doLock);
			return HandleError(status, true);
		}

		public unsafe bool FetchEQ(int keyNum, bool doLock)
		{
			int status = Module.ReadRecord(DataFolder, (short)m_fileNum, (short)m_recNum, (short)keyNum, doLock);
			// This is the only read that passes false as throwExceptionOnInvalidKey, so
			// CheckStatus's result decides the outcome of a missing key.
			return HandleError(status, false);
		}

		public unsafe bool FetchCurrent(int keyNum, bool doLock)
		{
			int status = Module.ReadCurrent(DataFolder, (short)m_fileNum, (short)m_recNum, (short)keyNum, doLock);
			return HandleError(status, true);
		}

		public unsafe bool FetchGT(int keyNum, bool doLock)
		{
			int status = Module.ReadGreater(DataFolder, (short)m_fileNum, (short)m_recNum, (short)keyNum, doLock);
			return HandleError(status, true);
		}

		public unsafe bool FetchGE(int keyNum, bool doLock)
		{
			int status = Module.ReadGreaterOrEqual(DataFolder, (short)m_fileNum, (short)m_recNum, (short)keyNum, doLock);
			return HandleError(status, true);
		}

		public unsafe bool FetchDefaults()
		{
			int status = Module.InitRecord(DataFolder, (short)m_fileNum, (short)m_recNum);
			return HandleError(status, true);
		}

		public unsafe bool LockRecord()
		{
			int status = Module.LockRecord(DataFolder, (short)m_fileNum, (short)m_recNum);
			return HandleError(status, true);
		}

		public unsafe bool UnlockAllRecords()
		{
			int status = Module.UnlockRecord(DataFolder, (short)m_fileNum, (short)m_recNum);
			return HandleError(status, true);
		}

		public unsafe void Clear()
		{
			// Uses the same InitRecord call as FetchDefaults but discards the result.
			int status = Module.InitRecord(DataFolder, (short)m_fileNum, (short)m_recNum);
			HandleError(status, true);
		}

		public unsafe void Delete()
		{
			int status = Module.DeleteRecord(DataFolder, (short)m_fileNum, (short)m_recNum);
			HandleError(status, true);
		}

		// Reads one field of the record in the buffer.
		public override unsafe void GetRawField(int fieldNumber, x_value_def* valueDef)
		{
			short fieldType = 0;
			// GetField also fills fieldType, which this method does not use.
			int status = Module.GetField(DataFolder, (short)m_fileNum, (short)m_recNum, (short)fieldNumber, valueDef, &fieldType);
			HandleError(status, true);
		}

		// Adds a client-side filter, with its field's definition from the engine.
		public unsafe void AddFilter(ValueFilter filter)
		{
			xio_fld_def def;
			// The field definition is read before the filter is stored. SimpleFieldDefinition
			// copies its values out of the stack-local def, so def does not need to outlive this
			// call. The wrapper is required because FilterManager.EvaluateRecord casts each entry
			// to ValueFilterInternal.
			int status = Module.GetFieldDef(DataFolder, (short)m_fileNum, (short)filter._fieldNumber, &def, false);
			HandleError(status, true);
			ValueFilterInternal filterInternal = new ValueFilterInternal(filter);
			filterInternal.SetFieldDefinition(new SimpleFieldDefinition(&def));
			m_filterManager.AddFilter(filterInternal);
		}

		public unsafe void ClearFilter()
		{
			// Clears both the engine-side filter and the local filter list.
			Module.ClearFilter(DataFolder, (short)m_fileNum, (short)m_recNum);
			if (m_filterManager != null)
			{
				m_filterManager.ClearFilter();
			}
		}

		public void EnableRLS(ArrayList listOfFileAndAuthNumbers)
		{
			SetRLS(listOfFileAndAuthNumbers, 1);
		}

		public void DisableRLS(ArrayList listOfFileAndAuthNumbers)
		{
			SetRLS(listOfFileAndAuthNumbers, 0);
		}

		/// <summary>
		/// A non-null list sets the record option for each entry, unboxed as int and narrowed to
		/// short, with policy 1 turning it on. An empty list calls nothing. A null list sets the
		/// file option for the whole file instead.
		/// </summary>
		private unsafe void SetRLS(ArrayList list, int policy)
		{
			if (list != null)
			{
				for (int index = 0; index < list.Count; index++)
				{
					short status;
					int authNumber = (int)list[index];
					status = (short)Module.SetRecordOption(DataFolder, (short)m_fileNum, (short)authNumber, policy != 0);
					HandleError(status, true);
				}
			}
			else
			{
				HandleError(Module.SetFileOption(DataFolder, (short)m_fileNum, policy), true);
			}
		}
	}
}
