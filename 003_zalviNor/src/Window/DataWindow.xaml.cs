namespace zalviNor.Window
{
	using System.Windows;

	/// <summary>
	/// Interaction logic for DataWindow.xaml
	/// </summary>
	public partial class DataWindow : ExtendedWindow
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DataWindow"/> class.
		/// </summary>
		public DataWindow()
			: base()
		{
			this.InitializeComponent();
			// Focus is set as soon as the window is built, so Enter reaches the default OK button
			// at once.
			this.buttonOK.Focus();
		}

		/// <summary>
		/// Handles the Click event of the buttonOK control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
		protected virtual void buttonOK_Click(object sender, RoutedEventArgs e)
		{
			// OK and Cancel both close without a result value; subclasses override these handlers
			// to add behaviour.
			this.Close();
		}

		/// <summary>
		/// Handles the Click event of the buttonCancel control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
		protected virtual void buttonCancel_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}
	}
}
