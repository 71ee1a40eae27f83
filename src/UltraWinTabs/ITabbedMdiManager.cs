using System;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// Interface implemented by a component that shows the MDI children of a form as tabs.
	/// </summary>
	/// <remarks>
	/// <p class="body">The <see cref="MdiParentManager"/> associates at most one such component with an MDI parent form.</p>
	/// </remarks>
	public interface ITabbedMdiManager
	{
	}
}
