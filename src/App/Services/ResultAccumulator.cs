/*
 * Collects the clamped values of report items that share one name and reduces them to descriptive
 * statistics and a single summary line.
 */
using Charting;
using Support;
using System;
using System.Collections.Generic;

namespace App.Services {
	internal class ResultAccumulator {
		public string Name { get => name; set => name = value; }

		public ReportItem Source { get => source; set => source = value; }

		public int Count { get => count; set => count = value; }

		public List<double> Values { get => values; set => values = value; }

		public DescriptiveStatistics Statistics => statistics;

		private string name = StringTable.GetString11();
		private ReportItem source;
		private int count;
		private List<double> values = new List<double>();
		private DescriptiveStatistics statistics;

		/// <summary>
		/// The first item supplies the name and the label and weight source and is counted, so
		/// Count starts at 1.
		/// </summary>
		public ResultAccumulator(ReportItem item) {
			Name = item.Name();
			Source = item;
			Add(item);
		}

		public void Add(ReportItem item) {
			Count = Count + 1;
			Values.Add(item.ClampedLimit());
		}

		/// <summary>
		/// Must run before GetSummary, since Statistics stays null until this point; the values are
		/// sorted first and 3 is passed to DescriptiveStatistics.
		/// </summary>
		public void ComputeStatistics() {
			Values.Sort();
			statistics = new DescriptiveStatistics(Values, 3);
		}

		/// <summary>
		/// The item's line across all records: its label and weight with the mean of the values
		/// as score. Call ComputeStatistics first.
		/// </summary>
		public StatEntry GetSummary() {
			return new StatEntry(Source.Label(), Statistics.Mean(), Source.Weight(), Count);
		}

		public string GetDisplayName() {
			string text = Name.Replace(StringTable.GetString192(), StringTable.GetNameReplacement());
			// Uppercases only the first character and needs a non-empty name, as Substring(0, 1)
			// throws on empty text.
			return text.Substring(0, 1).ToUpper() + text.Substring(1);
		}
	}
}
