/*
 * Works like TsioData but also carries a data folder. One header object and one record object are
 * built once. Each GetHeader or GetRecord call re-points that same object, through Initialize, at
 * the folder, the file and the requested number, and then returns it, so earlier results are
 * shared with later calls.
 */
using Sage.Data.Pervasive;
using System.Security.Permissions;


namespace Sage.Data.Pervasive.Transactional
{
	public sealed class XioData: IVirtualData
	{
		private IVirtualDataFolder m_df;
		private int m_fileNum;
		private IVirtualDictionary m_dict;

		private IVirtualHeader m_Header;
		private IVirtualRecord m_Record;

		public XioData(IVirtualDataFolder df, int fileNum, IVirtualDictionary dict)
		{
			m_df = df;
			m_fileNum = fileNum;
			m_dict = dict;

			InitContainers();
		}


		// Public Methods:
		public IVirtualHeader GetHeader( int num )
		{
			((XioHeader) m_Header).Initialize(m_df, m_fileNum, num, m_dict);
			return m_Header;
		}

		public IVirtualRecord GetRecord( int num )
		{
			((XioRecord) m_Record).Initialize(m_df, m_fileNum, num, m_dict);
			return m_Record;
		}


		private void InitContainers()
		{
			m_Header = new XioHeader(m_df, m_fileNum, 0, m_dict);
			m_Record = new XioRecord(m_df, m_fileNum, 0, m_dict);
		}

	}//XioData

}//namespace
