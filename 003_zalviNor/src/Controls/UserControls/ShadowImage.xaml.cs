namespace zalviNor.Controls.UserControls
{
	using System.Windows.Controls;

	/// <summary>
	/// This is a simple image component that can have a Drop shadow effect.
	/// </summary>
	public partial class ShadowImage : Image
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ShadowImage"/> class.
		/// This input will contain an image that doesn't show a border.
		/// </summary>
		public ShadowImage()
			: base()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is shadow enabled.
		/// </summary>
		/// <value><c>true</c> if this instance is shadow enabled; otherwise, <c>false</c>.</value>
		public bool IsShadowEnabled
		{
			get
			{
				// Counts as enabled unless both depth and blur are zero, so an effect changed
				// elsewhere to non-zero values still reads as enabled.
				return !((this.ImageDropShadowEffect.ShadowDepth == 0) &&
					(this.ImageDropShadowEffect.BlurRadius == 0));
			}
			set
			{
				// On gives a depth of 3 and a blur of 2; off sets both to zero rather than
				// removing the effect.
				this.ImageDropShadowEffect.ShadowDepth = value ? 3 : 0;
				this.ImageDropShadowEffect.BlurRadius = value ? 2 : 0;
			}
		}
	}
}
