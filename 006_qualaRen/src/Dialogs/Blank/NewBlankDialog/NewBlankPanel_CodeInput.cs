using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Sylenix.Dental;
using valneVex;
using valneVex.AppLogic;
using landaRex;

namespace qualaRen.Dialogs.Blank.NewBlankDialog
{
   /// <summary>
   /// Blank selection panel subtype of NewBlankPanel for scanning blank codes
   /// </summary>
   public class NewBlankPanel_CodeInput : NewBlankPanel
   {
      #region members

      private TextBox mCaseInputTextBox = null;
      private TextBox mCodeInputTextBox;
      private BlankScalingPanel blankIDScalingPanel = null;

      //text input currently evaluated
      private bool mCaseIDValidationActive = false;
      private bool mCaseInputEventRunning = false;
      private bool mCodeInputEventRunning = false;
      private string mLastValidName = null;
      private string mLastValidCode = null;
      private bool mWasValidated = false;

      #endregion

      private bool CodeInput_NameValidating {
         get {
            // With no blank type selected, names are validated by default.
            if (Selected == null) return true;
            return Sylenix.Dental.Blank.NameValidationRequired( Selected.Name );
         }
      }

      protected override bool DisplayScalingInput {
         get {
            // A missing setting counts as false. A present value must be a bool, or the cast
            // throws.
            return AppGlobals.Instance().GetValue("newBlanks_DisplayScalingInput") != null && (bool)AppGlobals.Instance().GetValue("newBlanks_DisplayScalingInput");
         }
      }

      protected override bool EnableScalingInput {
         get {
            return true;
         }
      }

      /// <summary>
      /// Without visible scaling input, the scale comes from the two codes as typed. It changes
      /// whenever either box's text changes.
      /// </summary>
      public override double RealScaleX {
         get {
            if( DisplayScalingInput ) return base.RealScaleX;
            else return Sylenix.Dental.Blank.ScaleFactorXFromBlankCodes(mCodeInputTextBox.Text,textBoxName.Text);
         }
      }

      public override double RealScaleY {
         get {
            if ( DisplayScalingInput ) return base.RealScaleY;
            else return Sylenix.Dental.Blank.ScaleFactorYFromBlankCodes(mCodeInputTextBox.Text, textBoxName.Text);
         }
      }

      public override double RealScaleZ {
         get {
            if ( DisplayScalingInput ) return base.RealScaleZ;
            else return Sylenix.Dental.Blank.ScaleFactorZFromBlankCodes( mCodeInputTextBox.Text, textBoxName.Text );
         }
      }

      private bool DisplayAutoNaming {
         get {
            return AppGlobals.Instance().GetValue("newBlanks_DisplayAutoNaming") != null && (bool)AppGlobals.Instance().GetValue("newBlanks_DisplayAutoNaming");
         }
      }

      /// <summary>
      /// show/hide Scaling Value
      /// </summary>
      /// <param name="show"></param>
      private void ShowScalingInputControls( bool show ) {
         if (SelectionPanel == null || SelectionPanel.BlankScalingPanel == null) return;

         if (SelectionPanel.BlankScalingPanel.Visible != show) {
            SelectionPanel.BlankScalingPanel.Visible = show;
         }
      }

      /// <summary>
      /// blank selection panel
      /// </summary>
      /// <param name="model"></param>
      public NewBlankPanel_CodeInput(DomainModel model) : base(model) {
         // The font is set before InitializeComponent, so the font-based auto scaling and
         // SetLabelFont start from it.
         this.Font = SystemFonts.MessageBoxFont;

         //init layout
         InitializeComponent();
         Globals.SetLabelFont(this);
         
         textBoxName.TextChanged += new EventHandler(textBoxName_TextChanged);
         // Called after the name handler is attached and before the fields are disabled, so the
         // panel starts with no type and with naming and OK inactive.
         SetSelectedBlankTypeData(null);
         
         textBoxName.Enabled = false;
         buttonGenerate.Enabled = false;

         HideGroupBoxFiltering();
      }
      
      public override void Shown() {
         base.Shown();

         //initial focus
         if( !mCodeInputTextBox.Focused )
         {
            mCodeInputTextBox.Focus();
         }

         mCodeInputTextBox.Select();
         mCodeInputTextBox.SelectAll();
      }

      #region init
      /// <summary>
      /// Called from InitializeComponent, so these controls exist before the constructor continues.
      /// The case box is only created when its layout setting is on, and stays null otherwise, so
      /// every use checks for null.
      /// </summary>
      protected void InitializePanelControlsDerived() {

         //case id input textbox
         if( AppGlobals.Instance().GetValue("newBlanks_CaseIDCodeInput_Layout") != null && (bool)AppGlobals.Instance().GetValue("newBlanks_CaseIDCodeInput_Layout") ) {
            this.mCaseInputTextBox = new TextBox();
         }

         //code input textbox
         this.mCodeInputTextBox = new TextBox();

         //generate new selection panel
         this.mSelectionPanel = new BlankSelectionPanel_CodeInput( this.mModel, this.mCaseInputTextBox, this.mCodeInputTextBox );
         
         this.groupBoxSelectBlankType.Tag = "Form_Dialog_NewBlank_EnterBlankID";
         this.groupBoxSelectBlankType.Text = MultiLanguageUtil.TranslateStringID("Form_Dialog_NewBlank_EnterBlankID" , "Enter blank ID");
         this.groupBoxSelectBlankType.Controls.Add(this.mSelectionPanel);
         this.mSelectionPanel.Dock = DockStyle.Fill;

         InitializeBlankIdentificationScaling();

         if( this.SelectionPanel.BlankScalingPanel != null ) {
            this.SelectionPanel.BlankScalingPanel.ValueChangedEvent += new BlankScalingPanel.ValueChangedEventHandler( mSelectionPanel_ValueChangedEvent );
         }

         this.SelectionPanel.CodeInputTextChangedEvent += new BlankSelectionPanel_CodeInput.CodeInputTextChangedEventHandler( mSelectionPanel_CodeInputTextChangedEvent );
         this.SelectionPanel.CodeInputFieldLeaveEvent += new BlankSelectionPanel_CodeInput.CodeInputFieldLeaveEventHandler( mSelectionPanel_CodeInputFieldLeaveEvent );
         this.SelectionPanel.CaseInputTextChangedEvent += new BlankSelectionPanel_CodeInput.CaseInputTextChangedEventHandler( mSelectionPanel_CaseInputTextChangedEvent );
         this.SelectionPanel.CaseInputFieldLeaveEvent += new BlankSelectionPanel_CodeInput.CaseInputFieldLeaveEventHandler( this.ValidateCaseInput );
         this.SelectionPanel.BlankTypeChangedEvent += new BlankSelectionPanel.BlankTypeChangedEventHandler( this.SelectionPanel_BlankTypeChangedEvent );
      }

      /// <summary>
      /// initialize extra blank scaling to make scaling and name accessible in one step
      /// </summary>
      private void InitializeBlankIdentificationScaling() {

         // With this setting, the scaling panel is put into row 4 of the data table and spans two
         // columns. It also replaces the selection panel's own scaling panel, so all later
         // references use the moved one.
         if( AppGlobals.Instance().GetValue("newBlanks_SwitchScalingInputToDataGroup") != null && (bool)AppGlobals.Instance().GetValue("newBlanks_SwitchScalingInputToDataGroup") == true ) {
            //move dynamic layout to box with name and data table
            blankIDScalingPanel = new BlankScalingPanel();
            blankIDScalingPanel.Name = "BlankScalingPanel";
            blankIDScalingPanel.Dock = DockStyle.Fill;
            this.CustomTableLayoutPanelData.Controls.Add( blankIDScalingPanel, 0, 4 );
            this.CustomTableLayoutPanelData.SetColumnSpan( blankIDScalingPanel, 2 );
            blankIDScalingPanel.Scaling_ShowFixed();

            this.SelectionPanel.BlankScalingPanel = blankIDScalingPanel;
         } else {
            // Otherwise the selection panel's own scaling panel is used, so the field always
            // refers to the active one.
            blankIDScalingPanel = SelectionPanel.BlankScalingPanel;
         }

         //show fixed
         this.SelectionPanel.BlankScalingPanel.Visible = true;

         //setup event handling
         this.SelectionPanel.BlankScalingPanel.PanelHeightChangedEvent += new BlankScalingPanel.PanelHeightChangedEventHandler( mSelectionPanel_PanelHeightChangedEvent );
      }
      #endregion

      public override int PanelHeight {
         get {
            this.CustomTableLayoutPanelContent.SuspendLayout();

            //set content
            this.CustomTableLayoutPanelContent.RowStyles[0] = new RowStyle(SizeType.Absolute, 0f );
            // Row 0, the filtering row, is always given zero height in this panel.
            this.CustomTableLayoutPanelContent.RowStyles[1] = new RowStyle(SizeType.Absolute, ControlUtil.GetGroupBoxHeight(this.groupBoxSelectBlankType) + this.mSelectionPanel.GetPanelHeight() );
            if( this.dataVisible )
               this.CustomTableLayoutPanelContent.RowStyles[2] = new RowStyle(SizeType.Absolute, ControlUtil.GetGroupBoxHeight(this.groupBoxData) + ControlUtil.GetTableAbsoluteHeight(this.CustomTableLayoutPanelData) );
            else
               this.CustomTableLayoutPanelContent.RowStyles[2] = new RowStyle(SizeType.Absolute, 0f );

            this.CustomTableLayoutPanelContent.RowStyles[3] = new RowStyle(SizeType.Absolute, ControlUtil.GetGroupBoxHeight(this.groupBoxBlankID) + ControlUtil.GetTableAbsoluteHeight(this.CustomTableLayoutPanelNaming) );
            //fixed may be shown at different place, with additional height
            if( AppGlobals.Instance().GetValue("newBlanks_SwitchScalingInputToDataGroup") != null && (bool)AppGlobals.Instance().GetValue("newBlanks_SwitchScalingInputToDataGroup") == true &&
                SelectionPanel.BlankScalingPanel != null && SelectionPanel.BlankScalingPanel.Visible ) {
               // When scaling sits in the data group, that row grows by the scaling panel's
               // height. Otherwise the panel would be clipped.
               this.CustomTableLayoutPanelContent.RowStyles[2].Height += SelectionPanel.BlankScalingPanel.GetPanelHeight();
            }

            // ResumeLayout(false) applies the row styles without forcing a layout pass. The height
            // is read from the absolute row heights just set.
            this.CustomTableLayoutPanelContent.ResumeLayout(false);
            return (int)ControlUtil.GetTableAbsoluteHeight( this.CustomTableLayoutPanelContent );
         }
      }

      private BlankSelectionPanel_CodeInput SelectionPanel {
         get {
            if (this.mSelectionPanel != null && this.mSelectionPanel is BlankSelectionPanel_CodeInput)
               return this.mSelectionPanel as BlankSelectionPanel_CodeInput;
            else
               return null;
         }
      }

      #region event delegates

      /// <summary>
      /// evaluate if scaling is enabled
      /// </summary>
      protected void mSelectionPanel_ValueChangedEvent() {
         //no action on evaluation
         if (IsClosing || IsEvaluation) return; //IsEvaluation is used to skip event while internally changed

         SetParentOKEnable();
      }

      protected void ValidateCaseInput() {
         // Returns at once while any validation or text-change handler is running. Writing the
         // code box below raises its text-changed event, so without these flags the handlers would
         // re-enter each other.
         if ( IsClosing || IsEvaluation || mCaseIDValidationActive || mCaseInputEventRunning || mCodeInputEventRunning ) return; //IsEvaluation is used to skip event while internally changed

         try {
            // Freezes repainting while several fields are rewritten. The finally block always
            // releases the lock by passing IntPtr.Zero, even if a lookup throws.
            Globals.LockWindowUpdate( this.Handle );
            mCaseIDValidationActive = true;

            // Unsubscribes itself so the focus changes made during validation do not call it
            // again. mSelectionPanel_CaseInputTextChangedEvent adds it back on the next edit of
            // the case box, and only if no handler is attached.
            SelectionPanel.CaseInputFieldLeaveEvent -= new BlankSelectionPanel_CodeInput.CaseInputFieldLeaveEventHandler( this.ValidateCaseInput );

            if( mCaseInputTextBox != null && !this.IsDisposed && !IsClosing ) {
               using( BlankTypeSet blankSet = new BlankTypeSet() ) {
                  //code from case
                  String newCode;
                  // The case code is mapped to a type code. The result goes into the code box and
                  // is then validated at once through the code leave handler, not by waiting for
                  // focus to move.
                  if( mCodeInputTextBox != null && blankSet.GetExternalTypeCodeFromCaseCode( mCaseInputTextBox.Text, out newCode ) ) {
                     mCodeInputTextBox.Text = newCode;
                     mSelectionPanel_CodeInputFieldLeaveEvent();

                     //fill name, if it is currently selected
                     String newName;
                     // The name is only filled from the case code when the name box has focus.
                     // Otherwise the user's own name input is left untouched.
                     if( textBoxName != null && textBoxName.Focused )
                        if( blankSet.GetExternalIdCodeFromCaseCode( mCaseInputTextBox.Text, out newName ) ) {
                           textBoxName.Text = newName;
                           textBoxName_Leave( null, new EventArgs() );
                        }
                  }
               }
            }

         } finally {
            Globals.LockWindowUpdate( System.IntPtr.Zero );
            mCaseIDValidationActive = false;
         }
      }

      protected void mSelectionPanel_CaseInputTextChangedEvent() {
         try {
            mCaseInputEventRunning = true;
            if( !this.SelectionPanel.HasCaseInputFieldLeaveEventMembers() ) {
               this.SelectionPanel.CaseInputFieldLeaveEvent += new BlankSelectionPanel_CodeInput.CaseInputFieldLeaveEventHandler( this.ValidateCaseInput );
            }

            // IsEvaluation is cleared first, so the check below only depends on IsClosing. Any
            // edit that differs from the last valid code drops the selection and re-evaluates OK.
            IsEvaluation = false;
            mWasValidated = false;
            if( !IsClosing && !IsEvaluation )
               if( mLastValidCode != null && mLastValidCode != mCodeInputTextBox.Text ) {
                  mLastValidCode = null;
                  SetSelectedBlankTypeData( null );
                  SetParentOKEnable();
               }
         } finally {
            mCaseInputEventRunning = false;
         }
      }

      /// <summary>
      /// delegate code input text changed event
      /// </summary>
      protected void mSelectionPanel_CodeInputTextChangedEvent() {
         try {
            mCodeInputEventRunning = true;
            if (!this.SelectionPanel.HasCodeInputFieldLeaveEventMembers()) {
               this.SelectionPanel.CodeInputFieldLeaveEvent += new BlankSelectionPanel_CodeInput.CodeInputFieldLeaveEventHandler(this.mSelectionPanel_CodeInputFieldLeaveEvent);
            }

            // Same reset as for the case box. A user edit ends any internal evaluation and
            // invalidates the stored code.
            IsEvaluation = false;
            mWasValidated = false;
            if (!IsClosing && !IsEvaluation)
               if (mLastValidCode != null && mLastValidCode != mCodeInputTextBox.Text) {
                  mLastValidCode = null;
                  SetSelectedBlankTypeData(null);
                  SetParentOKEnable();
               }
         } finally {
            mCodeInputEventRunning = false;
         }
      }

      /// <summary>
      /// delegate code input textbox leave event
      /// </summary>
      protected void mSelectionPanel_CodeInputFieldLeaveEvent() {
         try {
            mCodeInputEventRunning = true;

            if (!IsClosing && !IsEvaluation) {
               // Set while validating, so the text and focus changes made inside are ignored by
               // the other handlers, which check IsEvaluation.
               IsEvaluation = true; //IsEvaluation is used to skip event while internally changed

               bool wasValidated = ValidateCodeInput();
               if (wasValidated)
                  SetParentOKFocusIfEnabled();

               IsEvaluation = false;

               if (!this.SelectionPanel.HasCodeInputFieldLeaveEventMembers()) {
                  this.SelectionPanel.CodeInputFieldLeaveEvent += new BlankSelectionPanel_CodeInput.CodeInputFieldLeaveEventHandler(this.mSelectionPanel_CodeInputFieldLeaveEvent);
               }
            }
         } finally {
            mCodeInputEventRunning = false;
         }
      }

      /// <summary>
      /// delegate name textbox text changed
      /// </summary>
      protected void textBoxName_TextChanged( object sender, EventArgs e ) {
         //no action on evaluation
         if (IsClosing || IsEvaluation) return; //IsEvaluation is used to skip event while internally changed

         //abort if name is not allowed to change
         if( !CodeInput_NameValidating ) return;
         
         //if the Name field was valid, but changes let the event follow
         if (mLastValidName != null && mLastValidName != textBoxName.Text ) {
            // Editing away from the last valid name clears it, so OK is disabled until the name is
            // validated again.
            mLastValidName = null;
            SetParentOKEnableNoSelection();
         }
      }

      /// <summary>
      /// delegate name textbox leave
      /// </summary>
      protected override void textBoxName_Leave( object sender, EventArgs e ) {
         if (IsClosing || IsEvaluation) return; //IsEvaluation is used to skip event while changed internally

         bool wasValidated = ValidateNameInput();

         //set focus to OK button
         if( wasValidated )
            SetParentOKFocusIfEnabled();
      }

      #endregion

      /// <summary>
      /// delegate selected blank type ( changed )
      /// </summary>
      protected void SelectionPanel_BlankTypeChangedEvent() {
         BlankType newBlankType = SelectionPanel != null ? SelectionPanel.GetSelectedBlankType() : null;

         SetInformationFromData( newBlankType );
         SetNamingControlsEnabled( newBlankType );
         SetParentOKEnable();

         //code input allows to fail validation on code, and input is persistant on parent
         //Although the code is not valid, we should validate OK-button
         if( newBlankType == null && mParent.OkButton.Enabled ) {
            mParent.OkButton.Enabled = false;
         }
      }

      /// <summary>
      /// retrieve selected blank type
      /// </summary>
      public override BlankType Selected {
         get {
            //retrieve selected blank type
            BlankType bType = SelectionPanel.GetSelectedBlankType();
            if( bType != null ) return bType;

            //try to retrieve blank type by code
            return SelectionPanel.GetBlankTypeFromCode( false );
         }
      }

      /// <summary>
      /// hides filter panel and resizes dynamic layout
      /// </summary>
      protected void HideGroupBoxFiltering() {
         ControlUtil.SetTableRowVisibility( this.CustomTableLayoutPanelContent, 0, 0f, false );
      }

      protected override void LoadSettings() {
         base.LoadSettings();

         //show/hide name generator
         ShowIDGenerator(DisplayAutoNaming);
         if( buttonGenerate != null) buttonGenerate.Enabled = false;

         //all fields in this view are disabled per default
         if( textBoxExternalID != null ) textBoxExternalID.Enabled = false;
         if( textBoxCharge != null )     textBoxCharge.Enabled = false;
      }

      /// <summary>
      /// validates code value vs blanktype repository
      /// </summary>
      private bool ValidateCodeInput() {

         //reactivate event when validation is done
         this.SelectionPanel.CodeInputFieldLeaveEvent -= new BlankSelectionPanel_CodeInput.CodeInputFieldLeaveEventHandler( this.mSelectionPanel_CodeInputFieldLeaveEvent );

         //wasValidated to return as OK if already valid
         bool wasValidated = false;

         // Reports success without checking again once validated. mWasValidated is reset by every
         // code or case text change and by Return or Tab in the code box.
         if (mSelectionPanel == null || mWasValidated ) return true;
         
         //if the Code field was valid and is changed, let the event follow
         if( mLastValidCode == null && mCodeInputTextBox.Text != "" ) {
            // Set before the lookup, so a failed code is not checked again until the text changes.
            mWasValidated = true;

            bool extCode = false;
            BlankType bStype = null;
            BlankTypeSet blankTypeSet = new BlankTypeSet();

            //validate material code
            MaterialSet materialSet = new MaterialSet();
            // A valid material code counts as accepted even if no blank type is found for it. A
            // plain type code must resolve to a blank type.
            if( materialSet.IsExternalCodeValid( mCodeInputTextBox.Text ) ) {
               //blank implies material with external id
               extCode = true;
               bStype = SelectionPanel.GetSelectedBlankTypeFromMaterialCode( true );
            } else {
               bStype = SelectionPanel.GetBlankTypeFromCode( true );
            }

            //reset to last valid value, if invalid
            if( bStype == null && !extCode ) {
               if( textBoxName.Enabled ) {
                  textBoxName.Enabled = false;
                  buttonGenerate.Enabled = false;
               }
               if( !mCodeInputTextBox.Focused ) {
                  mCodeInputTextBox.Focus();
               }
               if( mCodeInputTextBox.SelectionLength == 0 ) {
                  mCodeInputTextBox.Select();
                  mCodeInputTextBox.SelectAll();
               }
            //use value from repository
            } else {
               //show on request
               ShowIDGenerator(DisplayAutoNaming);
               ShowScalingInputControls( DisplayScalingInput );
               // The height is recalculated because the scaling and generator visibility may just
               // have changed.
               mSelectionPanel_PanelHeightChangedEvent();

               //remember as last valid value
               mLastValidCode = mCodeInputTextBox.Text;

               wasValidated = true;

               //fill fields with currently found blank type
               SetInformationFromData(bStype);

               // After success, the code and case boxes are locked. The accepted code can then no
               // longer diverge from mLastValidCode.
               if( mCodeInputTextBox.Enabled )
                  mCodeInputTextBox.Enabled = false;

               if( mCaseInputTextBox != null && mCaseInputTextBox.Enabled )
                  mCaseInputTextBox.Enabled = false;

               SetNamingControlsEnabled( bStype );
            }
         }
         
         return wasValidated;
      }

      /// <summary>
      /// validates input based on validation rule specified by blank type
      /// </summary>
      /// <param name="bType"></param>
      protected void SetNamingControlsEnabled( BlankType bType ) {
         bool allowInput = bType != null;
         //disable/enable name and exid input based on existence of a valid bType code
         if ( allowInput != textBoxName.Enabled ) {
            textBoxName.Enabled = allowInput;
            buttonGenerate.Enabled = allowInput;
         }

         if( allowInput ) {
            // Focus moves to the name with its text selected, so a scanned name replaces any old
            // text.
            if( !textBoxName.Focused ) {
               textBoxName.Focus();
            }
            if( textBoxName.SelectionLength == 0 ) {
               textBoxName.Select();
               textBoxName.SelectAll();
            }
         }
         
         // The external ID and charge fields follow the same enable state as the name.
         // LoadSettings disables them by default.
         if( allowInput != textBoxExternalID.Enabled ) textBoxExternalID.Enabled = allowInput;
         if( allowInput != textBoxCharge.Enabled )     textBoxCharge.Enabled     = allowInput;
         

         //always re-evaluate OK button, after naming/id is evaluated, because it may start from a valid state
         if (!CodeInput_NameValidating)
            SetParentOKEnable();
      }

      /// <summary>
      /// validates the entered blank name
      /// </summary>
      /// <param name="blankTypeCode"></param>
      protected bool IsBlankNameValid(string blankTypeCode) {
         return Sylenix.Dental.Blank.IsBlankNameValid( textBoxName.Text );
      }
      
      /// <summary>
      /// validates entered name vs blank type choice
      /// </summary>
      private bool ValidateNameInput() {
         bool wasValidated = false;

         //bypass name enforcement - user is allowed to enter plain name
         if (!CodeInput_NameValidating) return true;
         
         //if name was valid and value is changed, let it follow
         if (mLastValidName == null && textBoxName.Text != "") {

            //reset to last valid value, if invalid
            if( !IsBlankNameValid(mCodeInputTextBox.Text) ) {
               if( !textBoxName.Focused  ) {
                  textBoxName.Focus();
               }
               if( textBoxName.SelectionLength == 0 ) {
                  textBoxName.Select();
                  textBoxName.SelectAll();
               }
            //use value from repository
            } else {
               mLastValidName = textBoxName.Text;   //remember as last valid value
               wasValidated = true;

               // The name is valid but no blank type resolves yet, so focus goes back to the code
               // box for a new scan.
               if (Selected == null) {
                  //go back to code input
                  if( !mCodeInputTextBox.Focused ) {
                     mCodeInputTextBox.Focus();
                  }
                  if( mCodeInputTextBox.SelectionLength == 0 ) {
                     mCodeInputTextBox.Select();
                     mCodeInputTextBox.SelectAll();
                  }
               } else {
                  //skip manual input of code input when name is validated
                  mLastValidCode = mCodeInputTextBox.Text;
                  SetParentOKEnable();
               }
            }
         } else {
            return true;
         }

         return wasValidated;
      }

      /// <summary>
      /// delegate button generate name click
      /// </summary>
      protected override void buttonGenerate_Click( object sender, EventArgs e) {
         base.buttonGenerate_Click( sender, e );

         //Validate generated name
         ValidateNameInput();

         //set focus to OK button
         SetParentOKFocusIfEnabled();
      }

      /// <summary>
      /// delegate process command keys
      /// </summary>
      /// <param name="msg"></param>
      /// <param name="keyData"></param>
      /// <returns></returns>
      protected override bool ProcessCmdKey( ref Message msg, Keys keyData ) {
         try {
            mCodeInputEventRunning = true;

            //We need to handle Return-Key-Events on Input-Textbox, not on LeaveEvent
            if( ( keyData == Keys.Return || keyData == Keys.Tab ) ) {
               if( mCodeInputTextBox != null && mCodeInputTextBox.Focused ) {
                  // Clearing the flag forces a full check even if the code was validated before.
                  // ValidateCodeInput returns true early while mWasValidated is set.
                  mWasValidated = false;
                  this.ValidateCodeInput();

                  //reset case input
                  if( mCaseInputTextBox != null )
                     mCaseInputTextBox.Text = string.Empty;

               } else if( textBoxName != null && textBoxName.Focused ) {
                  this.ValidateNameInput();

                  //set focus to OK button
                  SetParentOKFocusIfEnabled();

               } else if( mCaseInputTextBox != null && mCaseInputTextBox.Focused ) {
                  // ValidateCaseInput returns early while mCodeInputEventRunning is set. The flag
                  // is cleared for this call and set again afterwards, so the finally block still
                  // sees it in the expected state.
                  mCodeInputEventRunning = false;
                  ValidateCaseInput();
                  mCodeInputEventRunning = true;
               }

               // The leave handler may have been removed by ValidateCodeInput, so it is attached
               // again here, but only when the event has no handlers, to avoid double calls.
               if( !SelectionPanel.HasCodeInputFieldLeaveEventMembers() ) {
                  this.SelectionPanel.CodeInputFieldLeaveEvent += new BlankSelectionPanel_CodeInput.CodeInputFieldLeaveEventHandler( this.mSelectionPanel_CodeInputFieldLeaveEvent );
               }

               // Returning true consumes the key, so Tab does no default focus navigation. Focus
               // is set by the validation methods instead.
               return true;
            }
         } finally {
            mCodeInputEventRunning = false;
         }

         return base.ProcessCmdKey( ref msg, keyData );
      }

      /// <summary>
      /// changes want OK to want input
      /// </summary>
      /// <returns></returns>
      protected override bool SetParentOKEnableNoSelection() {
         if (mParent == null) return false;

         //status of scaling input from subclass
         bool wantInput = ( mLastValidCode != null && mLastValidName != null ) || !CodeInput_NameValidating;
         // OK needs a valid code and a valid name, unless name validation is off for the selected
         // type, and also valid scaling input. SelectionPanel.BlankScalingPanel is used without a
         // null check here.
         wantInput = wantInput && this.mSelectionPanel.BlankScalingPanel.ScalingInputValid();

         if (wantInput) {
            //updated button enable if it has changed
            if ( !mParent.OkButton.Enabled ) {
               mParent.OkButton.Enabled = true;
            }
            return true;
         } else {
            //disable OK button
            if (mParent.OkButton.Enabled) {
               mParent.OkButton.Enabled = false;
            }
            return false;
         }
      }

      /// <summary>
      /// delegate if blank type is changed
      /// </summary>
      /// <param name="selBlankType"></param>
      protected override void SetSelectedBlankTypeData( BlankType selBlankType ) {
         base.SetSelectedBlankTypeData( selBlankType );

         //get internal id
         if (mCodeInputTextBox != null && mCodeInputTextBox.Text != null) {
            BlankTypeSet blankTypeSet = new BlankTypeSet();

            //update external id from selected type
            String exId = string.Empty;
            if (exId != null && !exId.Equals(String.Empty))
               textBoxExternalID.Text = exId;

            //update charge info from selected type
            String charge = string.Empty;
            if (charge != null && !charge.Equals(String.Empty))
               textBoxCharge.Text = charge;
         }
      }
      
      /// <summary>
      /// evaluates if a given blanktype was already in use
      /// </summary>
      /// <param name="blankType"></param>
      public override bool BlankTypeWasUsed( BlankType blankType, String intendedName )  {
         return mSelectionPanel != null && ((BlankSelectionPanel_CodeInput)mSelectionPanel).BlankTypeWasUsed( blankType, intendedName );
      }

      /// <summary>
      /// additional data on extended version
      /// </summary>
      public override void AttachAdditionalDataToBlank( Sylenix.Dental.Blank blank ) {
         // The case id is stored only when text was entered. code1 and code2 are always stored,
         // even if empty.
         if( mCaseInputTextBox != null && mCaseInputTextBox.Text != null && mCaseInputTextBox.Text.Length > 0 )
            blank.AddAdditionalData("caseid", mCaseInputTextBox.Text);

         blank.AddAdditionalData( "code1", mCodeInputTextBox.Text );
         blank.AddAdditionalData( "code2", textBoxName.Text );
      }

      ~NewBlankPanel_CodeInput() {
         // Passes false, so managed event handlers are not touched from the finalizer thread.
         Dispose(false);
      }

      protected override void Dispose( bool disposing ) {
         // Guards against running cleanup twice, for example from Dispose and then from the
         // finalizer.
         if( mHasBeenDisposed ) return;

         if( disposing ) {
            if( this.textBoxName != null ) {
               this.textBoxName.TextChanged -= new EventHandler( textBoxName_TextChanged );
            }

            if( this.SelectionPanel != null ) {
               // Detaches every handler attached in InitializePanelControlsDerived and the
               // constructor, so the selection and scaling panels keep no reference to this panel.
               this.SelectionPanel.CaseInputFieldLeaveEvent -= this.ValidateCaseInput;
               this.SelectionPanel.CodeInputFieldLeaveEvent -= new BlankSelectionPanel_CodeInput.CodeInputFieldLeaveEventHandler( this.mSelectionPanel_CodeInputFieldLeaveEvent );

               if( SelectionPanel.BlankScalingPanel != null ) {
                  SelectionPanel.BlankScalingPanel.ValueChangedEvent -= new BlankScalingPanel.ValueChangedEventHandler( mSelectionPanel_ValueChangedEvent );
                  SelectionPanel.BlankScalingPanel.PanelHeightChangedEvent -= new BlankScalingPanel.PanelHeightChangedEventHandler( mSelectionPanel_PanelHeightChangedEvent );
               }
            }
         }

         base.Dispose( disposing );
      }

      #region Component Designer generated code

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent() {
         this.SuspendLayout();

         this.InitializePanelControlsDerived();

         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Name = "NewBlankPanel_CodeInput";

         this.ResumeLayout( false );
         
      }
      #endregion
   }
}
