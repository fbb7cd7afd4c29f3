/*
 * Parses the <l4ndash> configuration section into an L4NDashConfig. Create passes the section node
 * to ParseSection, which walks its children. ParseSection sends each datasource element to
 * ParseDataSource and each summarytableperiod element to ParseSummaryTablePeriod, appending the
 * results in document order. Unknown elements, missing required children or attributes, and bad
 * values raise exceptions, and ParseSection catches all of them and passes them to
 * L4NDashUtil.ShowErrorPage.
 */
using System;
using System.Configuration;
using System.Xml;


namespace L4NDash.Config
{
	public class L4NDashConfigHandler : IConfigurationSectionHandler
	{
		// The contract for IConfigurationSectionHandler stipulates this 
		// signature, where section is an XmlNode tree that contains the 
		// configuration snippet for this config section.
		public object Create(object parent,
							 object configContext,
							 XmlNode section)
		{
			// Only the section node is used. parent and configContext are ignored, so these
			// settings are never merged with a parent configuration.
			return ParseSection(section);
		}

		private L4NDashConfig ParseSection(XmlNode section)
		{
			L4NDashConfig config = new L4NDashConfig();

			try
			{
				// If one were to use a validating reader the schema would 
				// be responsible for verifying everything that the 
				// following code verifies, and we could limit our error 
				// checking to ensuring that the configuration file  
				// corresponds to the schema (the reader should do that).

				foreach (XmlNode n in section.ChildNodes)
				{
					// Any child other than the two known elements and XML comments stops parsing
					// with an exception. Order matters: summary periods keep their document order,
					// and a period whose start is previousperiodend or previousperiodstart is
					// resolved against the period before it when the summary SQL is built.
					switch (n.Name)
					{
						case "datasource":
							DataSourceItem d = ParseDataSource(n);
							config.DataSourceCol.Add(d);
							break;
						case "summarytableperiod":
							SummaryTablePeriodItem s = ParseSummaryTablePeriod(n);
							config.SumTableCol.Add(s);
							break;
						case "#comment":
							// skip comments
							break;
						default:
						{
							string Msg = "Unknown section/element in config: " + n.Name;
							Msg += "<br>Nerby:" + n.InnerText;
							throw new ApplicationException(Msg);
						}
					}
				}
				// chk that needed elements was provided
				if (config.DataSourceCol.Count < 1)
					throw new ApplicationException("Missing datasource definition in config (section <l4ndash>)");
				// Together with the datasource check above, a section is accepted only if it has
				// at least one datasource and one summarytableperiod.
				if (config.SumTableCol.Count < 1)
					throw new ApplicationException("Missing sumary table definition in config (section <l4ndash>)");
			}
			catch(Exception ex)
			{
				// Every failure ends here, including a missing attribute or a non-numeric timediff
				// in the helpers. If ShowErrorPage returns, the partly filled config built so far
				// is still returned.
				L4NDashUtil.ShowErrorPage("Error reading <l4ndash> config section in web.config", ex);
			}

			return config;  
		}

	
		
	
		private DataSourceItem ParseDataSource(XmlNode Node)
		{
			DataSourceItem d = new DataSourceItem();
			
			// The name attribute is required. When it is absent, the attribute indexer returns
			// null and reading Value throws, which ParseSection catches.
			d.Name = Node.Attributes["name"].Value;

			if (Node.NodeType == XmlNodeType.Element)
			{
				if (Node.HasChildNodes)
				{
					foreach (XmlNode sn in Node.ChildNodes)
					{
						// The recognised children are connectionstring and tablename, each read
						// from its value attribute. If either one repeats, the last occurrence
						// wins.
						switch (sn.Name)
						{
							case "connectionstring":
								d.ConnectionString = sn.Attributes["value"].Value;
								break;
							case "tablename":
								d.L4NTableName = sn.Attributes["value"].Value;
								break;
							case "#comment":
								// skip comments
								break;
							default:
							{
								string Msg = "Unknown section/element in config: " + sn.Name;
								throw new ApplicationException(Msg);
							}
						} // switch
					} //foreach
				} // if			
			} // if

			// chk if needed elements was provided
			if (d.ConnectionString == "")
				throw new ApplicationException("Missing definition of connectionstring in config <l4ndash> in: " + Node.Name);
			// Both fields start as empty strings, so an element that is missing and one whose
			// value attribute is empty are rejected alike, by the check above and by this one.
			if (d.L4NTableName == "")
				throw new ApplicationException("Missing definition of tablename in config <l4ndash> in: " + Node.Name);
			
			return d;
		}


		private SummaryTablePeriodItem ParseSummaryTablePeriod(XmlNode Node)
		{
			// These flags record which children were seen: the comment child is optional and falls
			// back to the name, while timediff is required.
			bool IsComment = false;
			bool IsTimeDiff = false;

			SummaryTablePeriodItem d = new SummaryTablePeriodItem();

			d.Name = Node.Attributes["name"].Value;

			if (Node.NodeType == XmlNodeType.Element)
			{
				if (Node.HasChildNodes)
				{
					foreach (XmlNode sn in Node.ChildNodes)
					{
						switch (sn.Name)
						{
							case "comment":
								d.Comment = sn.Attributes["value"].Value;
								IsComment = true;
								break;
							case "timediff":
								IsTimeDiff = true;
								// value must parse as an integer, and valuetype and start must
								// each be one of the listed words, matched case-sensitively.
								// Example: value="7" valuetype="day" start="previousperiodend"
								// gives a seven-day window reaching back from the older edge of
								// the previous period.
								d.TimeDiffValue = Int32.Parse(sn.Attributes["value"].Value);
								switch (sn.Attributes["valuetype"].Value)
								{
									case "hour":
										d.TimeDiffType = SummaryTablePeriodItem.TimeDiffTypeValues.Hour; 
										break;
									case "day":
										d.TimeDiffType = SummaryTablePeriodItem.TimeDiffTypeValues.Day; 
										break;
									case "month":
										d.TimeDiffType = SummaryTablePeriodItem.TimeDiffTypeValues.Month; 
										break;
									case "year":
										d.TimeDiffType = SummaryTablePeriodItem.TimeDiffTypeValues.Year; 
										break;
									default:
										throw new ApplicationException("Unknown valuetype attribute (" + sn.Attributes["valuetype"].Value + ") in summarytableperiod in config file, valid types are: hour, day, month, year. summarytableperiod: " + d.Name);
								}
								switch (sn.Attributes["start"].Value)
								{
									case "now":
										d.PeriodStartType = SummaryTablePeriodItem.PeriodStartTypeValues.Now;
										break;
									case "previousperiodend":
										d.PeriodStartType = SummaryTablePeriodItem.PeriodStartTypeValues.PreviousPeriodEnd;
										break;
									case "previousperiodstart":
										d.PeriodStartType = SummaryTablePeriodItem.PeriodStartTypeValues.PreviousPeriodStart;
										break;
									default:
										throw new ApplicationException("Unknown start attribute (" + sn.Attributes["start"].Value + ") in summarytableperiod in config file, valid types are: now, perviousperiodend, perviousperiodstart. summarytableperiod: " + d.Name);
								}
								break;
							case "#comment":
								// skip comments
								break;
							default:
							{
								string Msg = "Unknown section/element in config: " + sn.Name;
								throw new ApplicationException(Msg);
							}
						} // switch
					} //foreach
				} // if			
			} // if

			// Without a comment child, the name is used as the Comment that is inserted into the
			// summary period table.
			if (!IsComment)
				d.Comment  = d.Name;

			// chk if needed elements was provided
			if (!IsTimeDiff)
				throw new ApplicationException("Missing definition of timediff in config <l4ndash> in: " + Node.Name + " for summarytableperiod: " + d.Name);

			return d;
		}

	}
}
