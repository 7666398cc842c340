/*
 * Supplies dashboard items straight from the shared sample category list.
 */
using System.Collections.Generic;

namespace UXDivers.Norvivo.Mirimex
{
	public class DashboardViewModel
	{
		public DashboardViewModel()
		{}

		public List<SampleCategory> Items => SamplesDefinition.SamplesCategoryList;
	}
}
