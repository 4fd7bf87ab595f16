/*
 * Shows the public properties of any object in the panel's grid through a PropertyTable, and
 * writes edited values back to the object on save. Insert stores the target object, its options
 * and the model, then InsertProperties rebuilds the table, either from every non-indexed public
 * property or from a given list of names. It marks non-writable properties read-only and then
 * copies the current values in by reflection. Save copies table values to the writable properties,
 * inside an undo transaction when a model is given, and Reset rereads the object.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Reflection;
using Sylenix.Dental;
using PropertyInfo = System.Reflection.PropertyInfo;
using valneVex.External.Components.PropertyGrid.Flobbster;

namespace valneVex
{
    public class PropertyGridPanelObject : PropertyGridBasePanel
    {
        /// <summary>
        /// Holds both the row definitions and the edited values. The grid edits this table, not the
        /// object itself, until Save copies the values across.
        /// </summary>
        private PropertyTable mPropertyTable;
        private object mObject;
        /// <summary>
        /// Only honoured when no names are given; the names overload always resets it to false.
        /// </summary>
        private bool mHideReadOnlyProperties;
        /// <summary>
        /// Null means every property is shown; otherwise only these names are looked up, in this
        /// order.
        /// </summary>
        private string[] mPropertyNames;
        /// <summary>
        /// May be null, in which case Save writes without an undo transaction.
        /// </summary>
        private DomainModel mModel;
        private bool mHasBeenDisposed;
        private System.ComponentModel.IContainer components;

        public PropertyGridPanelObject()
        {
            InitializeComponent();
            mPropertyTable = new PropertyTable();
        }

        ~PropertyGridPanelObject()
        {
            Dispose(false);
        }

        public new void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        public void Insert(object obj, bool hideReadOnlyProperties, DomainModel model)
        {
            mObject = obj;
            mHideReadOnlyProperties = hideReadOnlyProperties;
            // Clearing the name list selects the reflect-all branch in InsertProperties.
            mPropertyNames = null;
            mModel = model;

            InsertProperties();
        }

        public void Insert(object obj, string[] propertyNames, DomainModel model)
        {
            mObject = obj;
            mHideReadOnlyProperties = false;
            // Read-only properties named here are still shown, but marked read-only.
            mPropertyNames = propertyNames;
            mModel = model;

            InsertProperties();
        }

        private void InsertProperties()
        {
            // With no object nothing changes, and the table and grid keep whatever they held
            // before.
            if (mObject != null)
            {
                // Rows are rebuilt from scratch on every call, so calling again, as Reset does,
                // drops earlier rows and unsaved edits.
                mPropertyTable.Properties.Clear();

                if (mPropertyNames == null)
                {
                    PropertyInfo[] propertyInfos = mObject.GetType().GetProperties();

                    foreach (PropertyInfo propertyInfo in propertyInfos)
                    {
                        // This if has no braces, so the indexer check below is its body: a
                        // property is added only if it passes the read-only filter and takes no
                        // index parameters. When hiding is on, only writable properties pass, so
                        // the read-only marking below applies only when hiding is off.
                        if ((mHideReadOnlyProperties == false) ||
                            (mHideReadOnlyProperties == true && propertyInfo.CanWrite == true))
                        if (propertyInfo.GetIndexParameters().Length == 0)
                        {
                            mPropertyTable.Properties.Add(new PropertySpec(propertyInfo.Name, propertyInfo.PropertyType, "Data"));
                            if (propertyInfo.CanWrite == false)
                            {
                                mPropertyTable.Properties[mPropertyTable.Properties.Count - 1].Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
                            }
                        }
                    }

                    ArrayList objects = new ArrayList();
                    objects.Add(mPropertyTable);

                    // The grid is given the table as its single selected object.
                    propertyGrid.SelectedObjects = objects.ToArray();

                    // Reads every non-indexed property, including ones skipped above as read-only; a getter
                    // that throws stops the fill.
                    foreach (PropertyInfo propertyInfo in propertyInfos)
                    {
                        if (propertyInfo.GetIndexParameters().Length == 0)
                            mPropertyTable[propertyInfo.Name] = propertyInfo.GetValue(mObject, null);
                    }
                }
                else
                {
                    Type type = mObject.GetType();

                    foreach (string s in mPropertyNames)
                    {
                        if (s != null)
                        {
                            // Names that are null or match no public property are skipped without
                            // error.
                            PropertyInfo propertyInfo = type.GetProperty(s);
                            if (propertyInfo != null)
                            {
                                mPropertyTable.Properties.Add(new PropertySpec(propertyInfo.Name, propertyInfo.PropertyType, "Data"));
                                if (propertyInfo.CanWrite == false)
                                {
                                    mPropertyTable.Properties[mPropertyTable.Properties.Count - 1].Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
                                }
                            }
                        }
                    }

                    // If no name matched, the grid's selection is left untouched, even though the
                    // table was cleared above.
                    if (mPropertyTable.Properties.Count > 0)
                    {
                        ArrayList objects = new ArrayList();
                        objects.Add(mPropertyTable);
                        propertyGrid.SelectedObjects = objects.ToArray();

                        foreach (string s in mPropertyNames)
                        {
                            if (s != null)
                            {
                                PropertyInfo propertyInfo = type.GetProperty(s);
                                if (propertyInfo != null)
                                {
                                    // Values are read in a second pass over the names, after the
                                    // grid has the table. A name listed twice is read again.
                                    mPropertyTable[propertyInfo.Name] = propertyInfo.GetValue(mObject, null);
                                }
                            }
                        }
                    }
                }
            }
        }

        protected override void toolStripButtonSave_Click(object sender, System.EventArgs e)
        {
            if (mObject != null)
            {
                // With no rows there is nothing to write, and no transaction is opened.
                if (mPropertyTable.Properties.Count > 0)
                {
                    if (mModel != null)
                    {
                        // All writes below fall inside one StartTransaction/CommitTransaction pair
                        // on the model's undo manager.
                        mModel.GetUndoManager().StartTransaction();
                    }

                    try
                    {
                    for (int i = 0; i < mPropertyTable.Properties.Count; i++)
                    {
                        string propertyName = mPropertyTable.Properties[i].Name;

                        // Each row is looked up on the object again by name, and rows shown
                        // read-only fail the CanWrite test and are left untouched. A setter that
                        // throws stops the loop, and the properties before it stay written.
                        PropertyInfo propertyInfo = mObject.GetType().GetProperty(propertyName);
                        if (propertyInfo != null)
                        {
                            if (propertyInfo.CanWrite == true)
                            {
                                propertyInfo.SetValue(mObject, mPropertyTable[propertyName], null);
                            }
                        }
                    }
                    }
                    finally
                    {
                        if (mModel != null)
                        {
                            // Runs even when a setter throws, so the transaction is always closed.
                            mModel.GetUndoManager().CommitTransaction();
                        }
                    }

                }
            }
        }

        protected override void toolStripButtonReset_Click(object sender, System.EventArgs e)
        {
            // Discards unsaved edits by rebuilding the table from the object's current values,
            // using the options from the last Insert.
            InsertProperties();
            propertyGrid.Refresh();
        }

        public override bool IsNotEmpty()
        {
            // Stays false after an Insert whose names all fail to match.
            return mPropertyTable.Properties.Count > 0;
        }

        protected override void Dispose(bool disposing)
        {
            if (mHasBeenDisposed == true)
            {
                return;
            }

            if (disposing == true)
            {

                if (components != null)
                    components.Dispose();

                // Only managed state is released here, and only when disposing is true.
                if (mPropertyTable != null)
                {
                    mPropertyTable.Properties.Clear();
                    mPropertyTable = null;
                }
            }

            mHasBeenDisposed = true;

            // Release unmanaged resources. If disposing is false,
            // only the following code is executed.

            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
