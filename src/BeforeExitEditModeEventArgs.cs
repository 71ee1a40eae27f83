namespace Infragistics.Win
{
	/// <summary>
	/// Arguments for the BeforeExitEditMode event.
	/// </summary>
	public class BeforeExitEditModeEventArgs : System.ComponentModel.CancelEventArgs
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="applyChanges">Indicates if the edit changes should be applied to the cell.</param>
		public BeforeExitEditModeEventArgs( bool applyChanges )
		{
			this.applyChanges = applyChanges;
		}

		/// <summary>
		/// Fixed when the event is raised. A handler can cancel the exit through Cancel but cannot
		/// change whether the edits are applied.
		/// </summary>
		private bool applyChanges;

		/// <summary>
		/// Indicates if the edit changes should be applied to the cell.
		/// </summary>
		public bool ApplyChanges { get { return this.applyChanges; } }

	}
}
