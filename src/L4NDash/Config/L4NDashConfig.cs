/*
 * Result of parsing the <l4ndash> section: the data sources and the ordered summary periods, both
 * created empty.
 */
namespace L4NDash.Config
{
	public class L4NDashConfig
	{
		public DataSourceItemCollection DataSourceCol;
		public SummaryTablePeriodItemCollection SumTableCol;

		public L4NDashConfig()
		{
			DataSourceCol = new DataSourceItemCollection();
			SumTableCol = new SummaryTablePeriodItemCollection();
		}

	}
}
