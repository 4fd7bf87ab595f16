/*
 * Bundles what a command needs about where it runs. Built from a 3D model view, it reaches the
 * selection, scene, model and input-handler stack through that view, returning null for each when
 * the view or its handler is absent. Built from a bare DomainModel, only Model returns something.
 */
using Sylenix.Dental;
using valneVex.Graphics;

namespace valneVex.Commands
{
	public class CommandContext
	{
		private ModelView3D mModelView;
		public ModelView3D ModelView
		{
			get { return mModelView; }
		}
		public ObjectSelection Selection
		{
			get
			{
				if (mModelView == null || mModelView.Handler == null)
					return null;
				return mModelView.Handler.Selection;
			}
		}
		public DomainModel Model
		{
			get
			{
				// The view handler's model takes precedence. The model given to the second
				// constructor is returned only when there is no view or no handler.
				if (mModelView != null && mModelView.Handler != null)
					return mModelView.Handler.Model;
				return mModel;
			}
		}
		public KeyboardMouseHandlerStack KbMHandlerStack
		{
			get
			{
				if (mModelView == null)
					return null;
				return mModelView.KbMHandlerStack;
			}
		}
		public ModelScene Scene
		{
			get
			{
				if (mModelView == null || mModelView.Handler == null)
					return null;
				return mModelView.Handler.Scene;
			}
		}
		public OpenGLHandler Handler
		{
			get
			{
				if (mModelView == null)
					return null;
				return mModelView.Handler;
			}
		}
		private DomainModel mModel;
		public CommandContext(ModelView3D modelView)
		{
			mModelView = modelView;
		}
		public CommandContext(DomainModel model)
		{
			this.mModel = model;
		}
	}
}
