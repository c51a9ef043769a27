/*
 * Hands out one reusable header object and one reusable record object for a single file number and
 * dictionary. Each GetHeader or GetRecord call re-initializes that same object for the requested
 * number and returns it, so all callers share it.
 */
using Sage.Data.Pervasive;
using System.Security.Permissions;


namespace Sage.Data.Pervasive.Transactional
{
	public sealed class TsioData: IVirtualData
	{
		private int m_fileNum;
		private IVirtualDictionary m_dict;

		private IVirtualHeader m_Header;
		private IVirtualRecord m_Record;

		public TsioData(int fileNum, IVirtualDictionary dict)
		{
			m_fileNum = fileNum;
			m_dict = dict;

			InitContainers();
		}

		// Public Methods:
		public IVirtualHeader GetHeader( int num )
		{
			((TsioHeader) m_Header).Initialize(m_fileNum, num, m_dict);
			return m_Header;
		}

		public IVirtualRecord GetRecord( int num )
		{
			((TsioRecord) m_Record).Initialize(m_fileNum, num, m_dict);
			return m_Record;
		}


		private void InitContainers()
		{
			// Both objects start at number 0 until a Get call supplies one.
			m_Header = new TsioHeader(m_fileNum, 0, m_dict);
			m_Record = new TsioRecord(m_fileNum, 0, m_dict);
		}

	}//TsioData

}//namespace
