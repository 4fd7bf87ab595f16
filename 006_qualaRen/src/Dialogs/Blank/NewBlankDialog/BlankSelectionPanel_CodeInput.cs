/*
 * Provides two blank-selection panels built on BlankSelectionPanel that lay out their controls in
 * CustomTableLayoutPanelBlank during construction. BlankSelectionPanel_CodeInput uses a code text
 * box and an optional case text box that the caller supplies. It resolves a blank type, or a
 * material plus a combo box of that material's blank types, from the entered code, and can drive
 * BlankScalingPanel from scale factors in the code. BlankSelectionPanel_DropDown loads and sorts
 * the blank types once. UpdateBlankTypeComboBox then fills its combo box using material, height,
 * geometry, colour and preselection filters. In both panels a selection change in the combo box
 * calls BlankTypeChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Sylenix.Dental;

using fmIPC;
using valneVex;
using valneVex.AppLogic;
using landaRex;

namespace qualaRen.Dialogs.Blank.NewBlankDialog
{
	/// <summary>
	/// CodeInput version of BlankSelectionPanel.
	/// </summary>
	public class BlankSelectionPanel_CodeInput : BlankSelectionPanel
	{
		        
			#region Data
					#region Components
		/// <summary>
		/// Supplied by the caller rather than created here; InitializePanelControls_Derived places
		/// it in column 1, row 2 of the table.
		/// </summary>
		private System.Windows.Forms.TextBox mCodeInputTextBox;
		private System.ComponentModel.IContainer components;
					#endregion		
					#region Private
		/// <summary>
		/// Also supplied by the caller; it is placed in column 1, row 1 only when the
		/// newBlanks_CaseIDCodeInput_Layout setting is true.
		/// </summary>
		protected	System.Windows.Forms.TextBox							mCaseInputTextBox;
		/// <summary>
		/// Created fresh by each InitBlankTypeCombobox call and stays null until the first call.
		/// </summary>
		protected	System.Windows.Forms.ComboBox							mBlankTypeComboBox;
		/// <summary>
		/// Filled from the model by InitBlankTypeCombobox, or lazily by GetSelectedBlankType when
		/// that runs first.
		/// </summary>
		protected	BlankType[]												mBlankTypes;
					#endregion
		        #endregion
		        
		#region Events
		/// <summary>
		/// Each of these parameterless events is raised by the matching text box handler below, so
		/// subscribers learn that something changed but must read the text boxes themselves.
		/// </summary>
		public delegate void CaseInputTextChangedEventHandler();
		public event CaseInputTextChangedEventHandler CaseInputTextChangedEvent;
		public delegate void CaseInputFieldLeaveEventHandler();
		public event CaseInputFieldLeaveEventHandler CaseInputFieldLeaveEvent;
		
		public delegate void CodeInputTextChangedEventHandler();
		public event CodeInputTextChangedEventHandler CodeInputTextChangedEvent;
		public delegate void CodeInputFieldLeaveEventHandler();
		public event CodeInputFieldLeaveEventHandler CodeInputFieldLeaveEvent;
		#endregion
		
			#region Properties
		/// <summary>
		/// A missing newBlanks_DisplayScalingInput setting counts as false, so scaling input stays
		/// off unless the setting is present and true.
		/// </summary>
		protected override bool DisplayScalingInput
		{
			get
			{
				if(AppGlobals.Instance().GetValue("newBlanks_DisplayScalingInput")!=null && (bool)AppGlobals.Instance().GetValue("newBlanks_DisplayScalingInput"))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}
			#endregion

			#region Constructor
		/// <summary>
		/// The fields are assigned before InitializeComponent because InitializeComponent calls
		/// InitializePanelControls_Derived, which adds these text boxes to the table; assigning
		/// them later would leave both rows empty.
		/// </summary>
		public BlankSelectionPanel_CodeInput(	DomainModel model, 
											System.Windows.Forms.TextBox scriptInputTextBox,
											System.Windows.Forms.TextBox codeInputTextBox):base(model)
		{
			mCaseInputTextBox	= scriptInputTextBox;
			mCodeInputTextBox	= codeInputTextBox;

			Font = SystemFonts.MessageBoxFont;
			InitializeComponent();

			//Set the label font to bold
    			Globals.SetLabelFont(this);

			// TextChanged event handling for case input text field
			if(mCaseInputTextBox!=null)
			{
	            mCaseInputTextBox.TextChanged += new EventHandler(this.mCaseInputTextBox_TextChanged);
	            mCaseInputTextBox.Leave += new EventHandler(this.mCaseInputTextBox_Leave);
            }
            
			// Tests the parameter rather than the field, which holds the same reference at this
			// point.
			if(codeInputTextBox!=null)
			{
				mCodeInputTextBox.TextChanged += new EventHandler(this.mCodeInputTextBox_TextChanged);
	            mCodeInputTextBox.Leave += new EventHandler(this.mCodeInputTextBox_Leave);
            }
		}
			#endregion

			#region Methods
		/// <summary>
		/// Initialize Controls
		/// </summary>
		protected void InitializePanelControls_Derived()
		{
			if(mCodeInputTextBox!=null)
			{
				CustomTableLayoutPanelBlank.Controls.Add(mCodeInputTextBox,1,2);
				mCodeInputTextBox.Anchor=AnchorStyles.Left|AnchorStyles.Right;
			}

			// Row 0 is not used by this panel and is collapsed to zero height.
			ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelBlank,0,0f,false);

			if(AppGlobals.Instance().GetValue("newBlanks_CaseIDCodeInput_Layout")!=null && (bool)AppGlobals.Instance().GetValue("newBlanks_CaseIDCodeInput_Layout") && mCaseInputTextBox!=null)
			{
				CustomTableLayoutPanelBlank.Controls.Add(mCaseInputTextBox,1,1);
				mCaseInputTextBox.Anchor=AnchorStyles.Left|AnchorStyles.Right;
			}
			else
			{
				// Without the case layout setting, or without a case text box, row 1 is collapsed
				// so no empty row is shown.
				ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelBlank,1,0f,false);
			}
		       
			// Row 3 holds the blank type combo box; it stays collapsed until InitBlankTypeCombobox
			// shows it at 32 pixels.
			ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelBlank,3,0f,false);
			ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelBlank,4,0f,false);			
		}

		/// <summary>
		/// Obtain blank type by code. Parameter determines if scaling factors should be determined from code aswell.
		/// </summary>
		/// <param name="setScaling">determine scaling from code?</param>
		/// <returns>blank type</returns>
		public BlankType GetBlankTypeFromCode(bool setScaling)
		{
			// No code entered means no blank type, and BlankScalingPanel is left untouched.
			if(mCodeInputTextBox==null || mCodeInputTextBox.Text=="")
			{
				return null;
			}

			BlankTypeSet blankTypeSet=new BlankTypeSet();

			// An invalid code returns null before any lookup or scaling change.
			if(!blankTypeSet.IsExternalCodeValid(mCodeInputTextBox.Text))
			{
				return null;
			}

			BlankType blankType=blankTypeSet.GetBlankTypeFromExternalCode(mCodeInputTextBox.Text);
			
			// Scaling is applied only when the caller asks for it, a scaling panel exists and the
			// global setting enables scaling input.
			if(setScaling && BlankScalingPanel!=null && DisplayScalingInput)
			{
				// The visibility is recorded so that PanelHeightChanged is called only when it
				// actually toggles.
				bool prevScalingInputVisible=BlankScalingPanel.Visible;

				double scaleX=0d;
				double scaleY=0d;
				double scaleZ=0d;
				bool uniformScaling=true;
				
				// When the code carries no usable scale factors, the material's default factors
				// are used instead; with no material, the values from the call are kept but are
				// not applied below.
				if( !blankTypeSet.GetScaleFactorsFromExternalCode(mCodeInputTextBox.Text,out scaleX, out scaleY, out scaleZ, out uniformScaling) &&
				    blankType!=null && blankType.Mat!=null)
				{
					// set to default values
					scaleX	=	blankType.Mat.DefaultScaleX;
					scaleY	=	blankType.Mat.DefaultScaleY;
					scaleZ	=	blankType.Mat.DefaultScaleZ;
				}

				// The panel is visible only when the material requires scaling, and the factors
				// are pushed only into a visible panel.
				if(blankType!=null && blankType.Mat!=null)
				{
					// set visibility
					BlankScalingPanel.Visible	= blankType.Mat.ScalingRequired;

					if(BlankScalingPanel.Visible)
					{
						BlankScalingPanel.SetScalingFromCode(scaleX,scaleY,scaleZ,uniformScaling);
					}
				}	
				else
				{
					BlankScalingPanel.Visible	= false;
				}

				// For example, going from visible to hidden triggers one PanelHeightChanged, while
				// staying hidden triggers none.
				if(prevScalingInputVisible!=BlankScalingPanel.Visible)
				{
					BlankScalingPanel.PanelHeightChanged();
				}
			}
			
			return blankType;
		}
		
		/// <summary>
		/// Get the Blank Type from blank type combo box that uses the same material as it is encoded by the given code.
		/// Parameter determines if scaling factors should be determined from code aswell.
		/// </summary>
		/// <param name="setScaling">determine scaling from code?</param>
		/// <returns>blank type</returns>
		public BlankType GetSelectedBlankTypeFromMaterialCode(bool setScaling)
		{
			// Unlike GetBlankTypeFromCode, this reads the code only for its material and returns
			// whatever the combo box then has selected.
			BlankType returnType=null;
			BlankTypeSet blankTypeSet=new BlankTypeSet();

			MaterialSet materialSet=new MaterialSet();
			Material blankTypeMaterial=materialSet.GetMaterialFromExternalCode(mCodeInputTextBox.Text);

			if (blankTypeMaterial!=null)
			{
				// The combo box is recreated, so its previous text is empty and
				// UpdateBlankTypeComboBox falls back to index 0, the none entry; the name lookup
				// below then matches only a blank type whose name equals that entry's text.
				InitBlankTypeCombobox(blankTypeMaterial);

				returnType = GetSelectedBlankType();
				
				// Same scaling pass as in GetBlankTypeFromCode, based on the material of the
				// selected type.
				if(setScaling && BlankScalingPanel!=null && DisplayScalingInput)
				{
					bool prevScalingInputVisible=BlankScalingPanel.Visible;

					double scaleX=0d;
					double scaleY=0d;
					double scaleZ=0d;
					bool uniformScaling=true;
					
					if( !blankTypeSet.GetScaleFactorsFromExternalCode(mCodeInputTextBox.Text,out scaleX, out scaleY, out scaleZ, out uniformScaling) &&
					    returnType!=null && returnType.Mat!=null)
					{
						// set to default values
						scaleX	=	returnType.Mat.DefaultScaleX;
						scaleY	=	returnType.Mat.DefaultScaleY;
						scaleZ	=	returnType.Mat.DefaultScaleZ;
					}

					if(returnType!=null && returnType.Mat!=null)
					{
						// set visibility
						BlankScalingPanel.Visible	= returnType.Mat.ScalingRequired;

						if(BlankScalingPanel.Visible)
						{
							BlankScalingPanel.SetScalingFromCode(scaleX,scaleY,scaleZ,uniformScaling);
						}
					}	
					else
					{
						BlankScalingPanel.Visible	= false;
					}
					
					if(prevScalingInputVisible!=BlankScalingPanel.Visible)
					{
						BlankScalingPanel.PanelHeightChanged();
					}
				}
			}
			
			// Stays null when the code names no known material, and the combo box is then left as
			// it was.
			return returnType;
		}

		/// <summary>
		/// Marks the blank type corresponding to the entered code as used.
		/// </summary>
		/// <param name="blankType">blank type</param>
		/// <param name="intendedName">intended new physical type name</param>
		/// <returns>false if no code is entered or the code could be marked as used, otherwise true</returns>
		public bool BlankTypeWasUsed(BlankType blankType, string intendedName)
		{
			// Returns false when there is no code, without touching the blank type set.
			if(mCodeInputTextBox==null || mCodeInputTextBox.Text=="")
			{
				return false;
			}

			BlankTypeSet blankTypeSet=new BlankTypeSet();

			// The result of SetUsed is inverted, so true comes back only when a code is present
			// and SetUsed returns false.
			return !blankTypeSet.SetUsed(mCodeInputTextBox.Text,intendedName);			
		}
			#endregion

			#region Events
		/// <summary>
		/// Raises CaseInputTextChangedEvent when the text of the case input field changes.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mCaseInputTextBox_TextChanged(object sender, EventArgs e)
		{
			// With no subscribers the text change is ignored.
			if(CaseInputTextChangedEvent!=null)
			{
				CaseInputTextChangedEvent();
			}
   		}

		/// <summary>
		///  Called when focus leaves the scriptInputTextBox
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private  void mCaseInputTextBox_Leave(object sender, EventArgs e)
		{
			if(CaseInputFieldLeaveEvent!=null)
			{
				CaseInputFieldLeaveEvent();
			}
		}

		private void mCodeInputTextBox_TextChanged(object sender, EventArgs e)
		{
			if(CodeInputTextChangedEvent!=null)
			{
				CodeInputTextChangedEvent();
			}
   		}

		private  void mCodeInputTextBox_Leave(object sender, EventArgs e)
		{
			if(CodeInputFieldLeaveEvent!=null)
			{
				CodeInputFieldLeaveEvent();
			}
		}


		/// <summary>
		/// Lets owners check whether anyone has subscribed to the code field's leave event.
		/// </summary>
		public bool HasCodeInputFieldLeaveEventMembers()
		{
			if(CodeInputFieldLeaveEvent!=null)
			{
				return true;
			}
			
			return false;
		}
		
		public bool HasCaseInputFieldLeaveEventMembers()
		{
			if(CaseInputFieldLeaveEvent!=null)
			{
				return true;
			}
			
			return false;
		}
		#endregion

			#region BlankType combo box methods
		/// <summary>
		/// Redrawing of the window is locked while the combo box is rebuilt, and the finally block
		/// releases the lock even if loading throws.
		/// </summary>
		public void InitBlankTypeCombobox(Material _material)
		{
			try
			{
	            Globals.LockWindowUpdate(Handle);

				BlankTypeSet		blankTypeSet=new BlankTypeSet();
				// Blank types are reloaded from the model on every call, so the list reflects the
				// current model.
				mBlankTypes=blankTypeSet.GetAll(mModel);

				ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelBlank,3,32f,true);
		        
				// The old combo box is disposed before the new one is created, so repeated calls
				// do not stack controls in cell (1,3).
				if(mBlankTypeComboBox!=null)
				{
					mBlankTypeComboBox.Dispose();
					mBlankTypeComboBox=null;
				}

				mBlankTypeComboBox = new System.Windows.Forms.ComboBox();
				mBlankTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				mBlankTypeComboBox.Anchor=AnchorStyles.Left|AnchorStyles.Right;
				mBlankTypeComboBox.SelectedValueChanged +=new EventHandler(mBlankTypeComboBox_SelectedValueChanged);

				CustomTableLayoutPanelBlank.Controls.Add(mBlankTypeComboBox,1,3);

				// The list is filled only after the combo box sits in the table;
				// PanelHeightChanged follows because row 3 has just become visible.
				UpdateBlankTypeComboBox(_material);

				if(BlankScalingPanel!=null)
				{
					BlankScalingPanel.PanelHeightChanged();
				}
			}
			finally
			{
				Globals.LockWindowUpdate(IntPtr.Zero);
			}
		}
		
		public void UpdateBlankTypeComboBox(Material _material)
		{
			// Without a combo box or a material filter, the list is left unchanged.
			if(mBlankTypeComboBox==null || _material==null)
			{
				return;
			}

			// The current text is kept so that the same blank type can be reselected by name after
			// the list is rebuilt.
			string curBlankTypeName = mBlankTypeComboBox.Text;

			mBlankTypeComboBox.Items.Clear();

			string entryNone=MultiLanguageUtil.TranslateStringID("General_Filter_None","-");
			mBlankTypeComboBox.Items.Add(entryNone);
			
			int finalSelIndex	= -1;
			// Index 0 is the none entry; the counter is incremented before each add, so it equals
			// the index of the item just added.
			int curItemIndex	= 0;

			if(mBlankTypes!=null && mBlankTypes.Length>0)
			{
				foreach (BlankType blankType in mBlankTypes)
				{
					if(blankType==null)
						continue;

					// Entries with neither a material nor a geometry are skipped.
					if(	blankType.Mat==null && blankType.Geom==null)
						continue;

					bool blankTypeValid=true;

					if(_material!=null && blankType.Mat.ID!=_material.ID)
					{
						blankTypeValid=false;
					}

					// Example: types A and C have the material and B does not, and the previous
					// text is C. The items become [-, A, C] and finalSelIndex is 2.
					if(blankTypeValid)
					{
						curItemIndex++;
						mBlankTypeComboBox.Items.Add(blankType.Name);

						if(blankType.Name==curBlankTypeName)
						{
							finalSelIndex = curItemIndex;
						}
					}
				}
			}
			
			// The none entry is always present, so when no previous name matches, the selection
			// falls back to index 0.
			if(finalSelIndex == -1 && mBlankTypeComboBox.Items.Count>0)
			{
				finalSelIndex = 0;
			}
			
			// Setting the index can raise SelectedValueChanged and so reach BlankTypeChanged.
			mBlankTypeComboBox.SelectedIndex	= finalSelIndex;
		}
		
		protected void mBlankTypeComboBox_SelectedValueChanged(object sender, EventArgs e)
		{
			BlankTypeChanged();
		}
		
		/// <summary>
		/// Looks the type up by the combo box text; the first type with that name wins, and null
		/// comes back when the name matches none.
		/// </summary>
		public BlankType GetSelectedBlankType()
		{
			if(mBlankTypeComboBox!=null)
			{
				if(mBlankTypes==null)
				{
					BlankTypeSet blankTypeSet=new BlankTypeSet();
					mBlankTypes=blankTypeSet.GetAll(mModel);
				}

				string curName=mBlankTypeComboBox.Text;

				foreach (BlankType blankType in mBlankTypes)
				{
					if(blankType.Name==curName)
					{
						return blankType;
					}
				}
			}

			return null;
		}
			#endregion
        
			#region Dispose
		/// <summary>
		/// The text boxes belong to the caller, so the panel's handlers are detached to stop them
		/// calling into a disposed panel; this is done only when components exists, which
		/// InitializeComponent always creates.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();

					if(mCodeInputTextBox!=null)
					{
			            mCodeInputTextBox.TextChanged -= new EventHandler(this.mCodeInputTextBox_TextChanged);
			            mCodeInputTextBox.Leave -= new EventHandler(this.mCodeInputTextBox_Leave);
			        }

			        if(mCaseInputTextBox!=null)
			        {
		            mCaseInputTextBox.Leave -= new EventHandler(this.mCaseInputTextBox_Leave);
		            }

		            if(mBlankTypeComboBox!=null)
		            {
			            mBlankTypeComboBox.SelectedValueChanged -= new EventHandler(this.mBlankTypeComboBox_SelectedValueChanged);
		            }
				}
			}

			base.Dispose( disposing );
		}
			#endregion
		
			#region IInit implementation
		/// <summary>
		/// The panel layout is built here as part of construction, through
		/// InitializePanelControls_Derived.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			InitializePanelControls_Derived();
		}
			#endregion
	}




	/// <summary>
	/// DropDown version of BlankSelectionPanel.
	/// </summary>
	public class BlankSelectionPanel_DropDown : BlankSelectionPanel
	{
		        
			#region Data
					#region Components
		private System.ComponentModel.IContainer components;
		#endregion		
					#region Private
		/// <summary>
		/// Created once during construction in column 1, row 0 and refilled by
		/// UpdateBlankTypeComboBox.
		/// </summary>
		protected	System.Windows.Forms.ComboBox							mBlankTypeComboBox;
		/// <summary>
		/// When present, it supplies the blank types and decides which materials can be selected.
		/// </summary>
		protected	qualaRen.AppLogic.FilterOperations					mFilterOperations;
		/// <summary>
		/// Loaded once and sorted by InitializeBlankTypes; the combo box order follows this array.
		/// </summary>
		protected	BlankType[]												mBlankTypes;
					#endregion
		        #endregion
		

			#region Constructor
		/// <summary>
		/// 
		/// </summary>
		/// <param name="model"></param>
		/// <param name="fOper"></param>
		public BlankSelectionPanel_DropDown(DomainModel model,qualaRen.AppLogic.FilterOperations fOper):base(model)
		{
			mFilterOperations=fOper;

			Font = SystemFonts.MessageBoxFont;
			InitializeComponent();

			//Set the label font to bold
    			Globals.SetLabelFont(this);
    			
			InitializeBlankTypes();
		}
			#endregion

			#region Methods
		/// <summary>
		/// Initialize Controls
		/// </summary>
		protected void InitializePanelControls_Derived()
		{
			mBlankTypeComboBox = new System.Windows.Forms.ComboBox();
			mBlankTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			CustomTableLayoutPanelBlank.Controls.Add(mBlankTypeComboBox,1,0);
			mBlankTypeComboBox.Anchor=AnchorStyles.Left|AnchorStyles.Right;
			// Rows 1 to 3 are collapsed so that only the row 0 combo box is shown.
			ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelBlank,1,0f,false);
			ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelBlank,2,0f,false);
			ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelBlank,3,0f,false);

			mBlankTypeComboBox.SelectedValueChanged+= new EventHandler(mBlankTypeComboBox_SelectedValueChanged);			
		}		
		
		/// <summary>
		/// The filter operations take precedence over the model; if neither is available,
		/// mBlankTypes stays null and the list shows only the none entry.
		/// </summary>
		protected void InitializeBlankTypes()
		{
			if(mFilterOperations!=null)
			{
				mBlankTypes=mFilterOperations.GetBlankTypes();
			}
			else if(mModel!=null)
			{
				BlankTypeSet blankTypeSet=new BlankTypeSet();
				mBlankTypes=blankTypeSet.GetAll(mModel);
			}
			
			if(mBlankTypes!=null)
			{
				// Sorted with BlankType's default comparison.
				Array.Sort(mBlankTypes);	
			}
		}
			#endregion


			#region Methods
		/// <summary>
		/// Only forwards to the base load handler.
		/// </summary>
		protected override void BlankSelectionPanel_Load(object sender, System.EventArgs e)
		{
			base.BlankSelectionPanel_Load(sender,e);
		}

		/// <summary>
		/// Each non-null filter narrows the list; the height filter applies only when
		/// heightFilterValid is true, and minHeightSuggestion is used only when it is false.
		/// </summary>
		public void UpdateBlankTypeComboBox(Material _material,bool heightFilterValid,double minHeight,double minHeightSuggestion,
									  BlankGeometry _blankGeometry,Sylenix.Dental.Color _color,string preSelectionID)
		{
			if(mBlankTypeComboBox==null)
			{
				return;
			}

			string curBlankTypeName = mBlankTypeComboBox.Text;

			mBlankTypeComboBox.Items.Clear();

			string entryNone=MultiLanguageUtil.TranslateStringID("General_Filter_None","-");

			// suggestion area for minimum required blank height
			string suggItemName = string.Empty;
			bool suggItemExists	= false;//blank type with required height found?
			int curItemIdx = 0;
			// With the none entry at index 0, the first valid blank type sits at index 1.
			int finalSelIndex = 0;//consider "Other" entry ("none") as 0th line
			mBlankTypeComboBox.Items.Add(entryNone);
					
			// go through all blanks			
			if(mBlankTypes!=null && mBlankTypes.Length>0)
			{
				foreach (BlankType blankType in mBlankTypes)
				{
					if(blankType==null)
						continue;

					if(	blankType.Mat==null && blankType.Geom==null)
						continue;

					bool blankTypeValid=true;

					// filter material
					if(_material!=null && blankType.Mat.ID!=_material.ID)
					{
						blankTypeValid=false;
					}

					// material not valid
					if(mFilterOperations!=null && !mFilterOperations.IsMaterialValidForSelection(blankType.Mat))
					{
						blankTypeValid=false;
					}

					// filter heigt
					if(heightFilterValid && blankType.Geom.Height<minHeight)
					{
						blankTypeValid=false;
					}

					// geometry
					if(_blankGeometry!=null && blankType.Geom.ID!=_blankGeometry.ID)
					{
						blankTypeValid=false;
					}

					// color
					if(_color!=null && blankType.TopColor.ID!=_color.ID)
					{
						blankTypeValid=false;
					}
			

					if(blankTypeValid)
					{
						curItemIdx++;
						mBlankTypeComboBox.Items.Add(blankType.Name);

						// A preselection ID match and a previous-name match both set the index, so
						// the match that appears later in the sorted list decides.
						if(blankType.Name==curBlankTypeName)
						{
							finalSelIndex = curItemIdx;
						}

						if(blankType.ID==preSelectionID)
						{
							finalSelIndex = curItemIdx;
						}

						// Only the first valid type, in sorted order, that reaches the suggested
						// height is remembered. For example, with a suggestion of 14 and valid
						// heights 10, 16 and 20, the 16 entry is chosen.
						if(!heightFilterValid && !suggItemExists
							&& minHeightSuggestion!=0
							&& blankType.Geom.Height>=minHeightSuggestion)
						{
							suggItemName = blankType.Name;
							suggItemExists = true;
						}
					}
				}
			}

			// A suggestion overrides both the previous-name and preselection matches.
			if(suggItemExists)
			{
				// select the suggested blank type
				curItemIdx=0;
				// The suggested name is searched again in the items to find its index, including
				// the none entry at 0.
				foreach (object itemName in mBlankTypeComboBox.Items)
				{
					if(itemName==null)
					{
						continue;
					}

					string itemStr = itemName as string;
						
					if(itemStr == suggItemName)
					{
						mBlankTypeComboBox.SelectedIndex = curItemIdx;
						break;
					}

					curItemIdx++;
				}
			}
			else
			{
				// If nothing matched, the first real blank type is chosen over the none entry. For
				// example, with items [-, A, B] the selection becomes A, so none is selected only
				// when the list has no blank types.
				if(finalSelIndex == 0 && mBlankTypeComboBox.Items.Count>1)
				{
					finalSelIndex = 1;
				}
				
				mBlankTypeComboBox.SelectedIndex	= finalSelIndex;
			}
		}
		
		protected void mBlankTypeComboBox_SelectedValueChanged(object sender, EventArgs e)
		{
			BlankTypeChanged();
		}
		
		/// <summary>
		/// Reloads all blank types from the model on each call instead of using mBlankTypes, so a
		/// type from the filter operations is found only if the model holds one with the same name.
		/// </summary>
		public BlankType GetSelectedBlankType()
		{
			if(mBlankTypeComboBox!=null)
			{
				BlankTypeSet blankTypeSet=new BlankTypeSet();
				BlankType[] blankTypes=blankTypeSet.GetAll(mModel);

				string curName=mBlankTypeComboBox.Text;

				foreach (BlankType blankType in blankTypes)
				{
					if(blankType.Name==curName)
					{
						return blankType;
					}
				}
			}

			return null;
		}
			#endregion
        
			#region Dispose
		/// <summary>
		/// The combo box handler is detached only when components exists, which InitializeComponent
		/// always creates.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();

		            if(mBlankTypeComboBox!=null)
		            {
			            mBlankTypeComboBox.SelectedValueChanged -= new EventHandler(this.mBlankTypeComboBox_SelectedValueChanged);
		            }
				}
			}

			base.Dispose( disposing );
		}
			#endregion
		
			#region IInit implementation
		/// <summary>
		/// The combo box is created and placed here as part of construction, before
		/// InitializeBlankTypes runs.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			InitializePanelControls_Derived();
		}
			#endregion
	}

}
