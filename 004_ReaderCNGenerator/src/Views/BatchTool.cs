using Reader_CN_Generator.Utilities;
using Reader_CN_Generator.Utilities.Pattern;
using System;
using System.Windows.Forms;

namespace Reader_CN_Generator.Views
{
    public partial class BatchTool : DevComponents.DotNetBar.Office2007Form
    {
        private ControlBlinker blinkStartValueLabel;
        private ControlBlinker blinkBatchSizeLabel;
        private string __prefix = "";
        private bool __isValid = true;
        private bool __useFixedLength = false;
        private int __fixedLength = 1;
        private int __batchSize = 1;
        private int __batchSizeMaximum = int.MaxValue;
        private int __startValue = 0;
        private int __startValueMaximum = int.MaxValue;
        private int oldStartValue = 0;
        private int __stepSize = 1;
        private bool changingStartValueMax = false;
        private int oldBatchSize = 1;
        private bool changingBatchSizeMax = false;

        /// <summary>
        /// Base pattern that will be used to produce name patterns for the IDs.
        /// {0} = prefix, {1} = placeholder for the number, either {0} or {0:dN} depending on whether we are using fixed length
        /// </summary>
        private const string BASE_PATTERN = "{0}{1}";

        public BatchTool()
        {
            this.InitializeComponent();

            this.blinkStartValueLabel = new ControlBlinker(pnlStartValueWarning);
            this.blinkBatchSizeLabel = new ControlBlinker(pnlBatchSizeWarning);

            // Setup bindings
            this.numberStartValue.DataBindings.Add("Maximum", this, "StartValueMaximum");
            // These bindings make the numeric controls follow StartValueMaximum and
            // BatchSizeMaximum. The setters also assign Maximum directly.
            this.numberOfRecordsInBatch.DataBindings.Add("Maximum", this, "BatchSizeMaximum");

            // Setup intial values
            this.numberFixedLength.Value = this.FixedLength;
            // Each assignment can fire ValueChanged and run the change handlers. The designer has
            // already set a fixed length of 4, so setting it to 1 here fires the handler.
            this.numberOfRecordsInBatch.Value = this.BatchSize;
            this.numberStartValue.Value = this.StartValue;
            this.numberStepSize.Value = this.StepSize;
            this.txtPrefix.Text = this.Prefix;
            // Assigned last; if the value differs from the designer state, the handler recomputes
            // the start value maximum with all other values already loaded.
            this.checkBoxUseFixedLength.Checked = this.UseFixedLength;
        }

        #region Properties

        public bool IsValid
        {
            get
            {
                return __isValid;
            }
            protected internal set
            {
                __isValid = value;
                // Enables or disables OK to match the new value.
                IsValidChanged();
            }
        }

        public string CustomNamePattern
        {
            get;
            private set;
        }

        protected internal string Prefix
        {
            get
            {
                return __prefix;
            }
            set
            {
                __prefix = value;
                PrefixChanged();
            }
        }

        protected internal bool UseFixedLength
        {
            get
            {
                return __useFixedLength;
            }
            set
            {
                __useFixedLength = value;
                this.UpdateCustomNamePattern();
                UseFixedLengthChanged();
            }
        }

        protected internal int FixedLength
        {
            get
            {
                return __fixedLength;
            }
            set
            {
                __fixedLength = value;
                this.UpdateCustomNamePattern();
                FixedLengthChanged();
            }
        }

        public int BatchSize
        {
            get
            {
                return __batchSize;
            }
            protected internal set
            {
                // Values above BatchSizeMaximum are clamped. There is no lower bound here; the
                // numeric control's minimum of 1 supplies it.
                if (value > this.BatchSizeMaximum)
                {
                    __batchSize = this.BatchSizeMaximum;
                }
                else
                {
                    __batchSize = value;
                }
                BatchSizeChanged();
                // Set after BatchSizeChanged so that the change handler can compare the new value
                // with the one before it.
                this.oldBatchSize = value;
            }
        }

        public int BatchSizeMaximum
        {
            get
            {
                return __batchSizeMaximum;
            }
            set
            {
                __batchSizeMaximum = value;

                this.numberOfRecordsInBatch.Maximum = value;
            }
        }

        public int StartValue
        {
            get
            {
                return __startValue;
            }
            protected internal set
            {
                // Values above StartValueMaximum are clamped here. StartValueChanged then also
                // clamps negatives to 0 and enforces the fixed length limit.
                if (value > this.StartValueMaximum)
                {
                    __startValue = this.StartValueMaximum;
                }
                else
                {
                    __startValue = value;
                }
                this.UpdateCustomNamePattern();
                StartValueChanged();
                // Overwrites the value recorded at the end of StartValueChanged, so the next
                // comparison uses the value passed in here, even if it was clamped.
                this.oldStartValue = value;
            }
        }

        public int StartValueMaximum
        {
            get
            {
                return __startValueMaximum;
            }
            set
            {
                __startValueMaximum = value;

                this.numberStartValue.Maximum = value;
            }
        }

        public int StepSize
        {
            get
            {
                return __stepSize;
            }
            protected internal set
            {
                // Step sizes below 1 become 1, which keeps the divisor in UpdateBatchSizeMaximum
                // non-zero.
                if (value < 1)
                {
                    __stepSize = 1;
                }
                else
                {
                    __stepSize = value;
                }
                // A new step size changes how many values fit before the maximum, so the start
                // value handling is rerun to recompute the batch size maximum.
                StartValueChanged();
            }
        }

        /// <summary>
        /// Gives the placholder part of the naming pattern based on wether fixed length is active
        /// </summary>
        private string Placeholder
        {
            get
            {
                if (this.UseFixedLength)
                {
                    // For example, fixed length 4 gives "{0:d4}", which formats 7 as "0007".
                    return "{0:d" + this.FixedLength + "}";
                }
                else
                {
                    return "{0}";
                }
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Is called when user changes the fixed length checkbox
        /// </summary>
        private void UserChangedUseFixedLength(object sender, System.EventArgs e)
        {
            this.UseFixedLength = checkBoxUseFixedLength.Checked;
        }

        /// <summary>
        /// Is called when user types in a new prefix
        /// </summary>
        private void UserChangedPrefix(object sender, System.EventArgs e)
        {
            this.Prefix = txtPrefix.Text;
        }

        /// <summary>
        /// Is called when user changes the Start value
        /// </summary>
        private void UserChangedStartValue(object sender, System.EventArgs e)
        {
            this.StartValue = (int)numberStartValue.Value;
        }

        /// <summary>
        /// Is called when user changes step size
        /// </summary>
        private void UserChangedStepSize(object sender, System.EventArgs e)
        {
            this.StepSize = (int)numberStepSize.Value;
        }

        /// <summary>
        /// Is called when user changes the fixed length value
        /// </summary>
        private void UserChangedFixedLength(object sender, System.EventArgs e)
        {
            this.FixedLength = (int)numberFixedLength.Value;
        }

        /// <summary>
        /// Is called when user changes the batchsize
        /// </summary>
        private void UserChangedBatchSize(object sender, System.EventArgs e)
        {
            this.BatchSize = (int)numberOfRecordsInBatch.Value;
        }
        #endregion

        #region Change functions

        private void UseFixedLengthChanged()
        {
            this.numberFixedLength.Enabled = this.UseFixedLength;
            this.lblFixedLength.Enabled = this.UseFixedLength;

            // Turning fixed length on or off changes the allowed start range, and that range also
            // limits the batch size.
            this.UpdateStartValueMaximum();

            this.UpdateCustomNamePattern();
        }

        /// <summary>
        /// Updates the custom naming pattern to be consistent with whatever values are currently set
        /// </summary>
        private void UpdateCustomNamePattern()
        {
            // While the prefix is invalid the pattern and example keep their last valid values,
            // because an invalid prefix would break string.Format.
            if (!this.IsValid)
            {
                return;
            }

            // Update pattern
            this.CustomNamePattern = string.Format(BASE_PATTERN, this.Prefix, this.Placeholder);

            // Update example label
            this.lblExampleCustomName.Text = string.Format(this.CustomNamePattern, (int)numberStartValue.Value);
        }

        private void UpdateStartValueMaximum()
        {
            // While this flag is set, StartValueChanged treats a lowered start value as forced and
            // shows the restriction warning instead of hiding it.
            this.changingStartValueMax = true;

            // Copied into locals before StartValue is set below, because setting it re-enters the
            // change handlers.
            int batchSize = this.BatchSize;
            int stepSize = this.StepSize;
            int fixedLength = this.FixedLength;

            // If the user is using fixed length, Ensure that the last number can be produced
            // For instance if the user has a batch size higher than 1 and starts with max the max value of start value
            // would produce something like 999, 1000 which is not fixed length
            if (this.UseFixedLength)
            {
                // Largest value that fits the fixed length, e.g. length 4 gives 10^4 - 1 = 9999.
                // The designer caps the length control at 5, so the largest result is 99999.
                int maxValueForFixedLength = (int)(Math.Pow(10, fixedLength) - 1);
                if ( this.StartValue > maxValueForFixedLength )
                {
                    // Moves the start back far enough that the last number of the batch still
                    // fits. Example: length 3, batch 5, step 2 gives 999 - 8 = 991, so the last
                    // number is 999.
                    this.StartValue = maxValueForFixedLength - ((batchSize - 1) * stepSize);
                    this.numberStartValue.Value = this.StartValue;
                }

                this.StartValueMaximum = maxValueForFixedLength;
            }
            else
            {
                this.StartValueMaximum = Int32.MaxValue;
            }

            this.UpdateBatchSizeMaximum();

            this.changingStartValueMax = false;
        }

        private void UpdateBatchSizeMaximum()
        {
            // While this flag is set, BatchSizeChanged shows the restriction warning when the
            // batch size drops.
            this.changingBatchSizeMax = true;

            int startValue    = this.StartValue;
            int startValueMax = this.StartValueMaximum;
            int stepSize      = this.StepSize;

            // Integer division counts the whole steps between start value and maximum, and the
            // increment adds the start value itself. Example: max 9999, start 9990, step 3 gives
            // 9/3 = 3, plus 1 = 4 values (9990, 9993, 9996, 9999).
            int batchSizeMax = (startValueMax - startValue) / stepSize;
            // When the quotient is already Int32.MaxValue, the increment would overflow, so it is
            // skipped there.
            if (batchSizeMax < Int32.MaxValue)
            {
                batchSizeMax++;
            }

            this.BatchSizeMaximum = batchSizeMax;

            if (this.BatchSize > this.BatchSizeMaximum)
            {
                this.BatchSize = this.BatchSizeMaximum;
            }

            this.changingBatchSizeMax = false;
        }

        private void StartValueChanged()
        {
            // Update maximum
            int maxValue = this.UseFixedLength ? (int)Math.Pow(10, this.FixedLength) - 1 : Int32.MaxValue;

            // Assigning StartValue again re-enters this method through the setter. The clamped
            // value no longer triggers this branch, so the recursion stops after one level.
            if (this.StartValue > maxValue)
            {
                this.StartValue = maxValue;
            }
            else if (this.StartValue < 0)
            {
                this.StartValue = 0;
            }

            // Startvalue can only go down
            if (this.oldStartValue > this.StartValue && this.changingStartValueMax == true)
            {
                // Start value was lowered because it no longer fits the fixed length
                StartValueRestricted();
            }
            else
            {
                pnlStartValueWarning.Hide();
            }

            this.UpdateBatchSizeMaximum();

            // Update the custom pattern string
            this.UpdateCustomNamePattern();

            // Read back from the control rather than the property, so the comparison matches what
            // the user sees.
            this.oldStartValue = (int)numberStartValue.Value;
        }

        private void FixedLengthChanged()
        {
            // Update maximum for startvalue
            this.UpdateStartValueMaximum();

            // Update the custom pattern string
            this.UpdateCustomNamePattern();
        }

        private void PrefixChanged()
        {
            // Braces in the prefix would be read as format items once the pattern is passed to
            // string.Format, so any brace marks the prefix invalid.
            if (PatternHelper.ContainsPlaceholder(this.Prefix) || this.Prefix.Contains("{") || this.Prefix.Contains("}"))
            {
                this.IsValid = false;
            }
            else
            {
                // The pattern is updated only after IsValid is true again, because
                // UpdateCustomNamePattern returns early while it is false.
                this.IsValid = true;
                this.UpdateCustomNamePattern();
            }

            // Restarting the timer on every keystroke delays the warning until typing pauses for
            // the timer's 500 ms interval.
            this.tmrValidatePattern.Stop();
            this.tmrValidatePattern.Start();
        }

        private void BatchSizeChanged()
        {
            // Batchsize can only go down
            if (this.oldBatchSize > this.BatchSize && this.changingBatchSizeMax == true)
            {
                // User is forced to reduce batchsize because start value is too high
                this.BatchSizeRestricted();
            }
            else
            {
                this.pnlBatchSizeWarning.Hide();
            }

            this.oldBatchSize = (int)numberOfRecordsInBatch.Value;
        }
        #endregion

        #region Warnings

        /// <summary>
        /// Displays a warning
        /// </summary>
        private void StartValueRestricted()
        {
            this.lblStartValueRestricted.Text = string.Format(Resources.MyStrings.Instance.WarningFixedLengthChanged, this.StartValue);
            this.blinkStartValueLabel.StartBlink(3, 500);
        }

        /// <summary>
        /// Displays a warning
        /// </summary>
        private void BatchSizeRestricted()
        {
            this.lblBatchSizeRestricted.Text = string.Format(Resources.MyStrings.Instance.WarningValidRangeChanged, (int)numberOfRecordsInBatch.Value);
            this.blinkBatchSizeLabel.StartBlink(3, 500);
        }

        /// <summary>
        /// Displays a warning
        /// </summary>
        private void InvalidPatternEntered()
        {
            // Shares the start value warning label, so this text replaces any start value
            // restriction message.
            this.lblStartValueRestricted.Text = Resources.MyStrings.Instance.WarningInvalidPrefix;
            this.blinkStartValueLabel.StartBlink(3, 500);
        }

        /// <summary>
        /// Is called when the validatepattern timer has passed 500ms without being restarted, shows or hides the prefix warning
        /// </summary>
        private void tmrValidatePattern_Tick(object sender, System.EventArgs e)
        {
            // The tick is one-shot; PrefixChanged restarts the timer on the next edit.
            this.tmrValidatePattern.Stop();

            if (this.IsValid)
            {
                // Hide previous warning
                this.pnlStartValueWarning.Hide();
            }
            else
            {
                // Display warning
                this.InvalidPatternEntered();
            }
        }

        #endregion

        /// <summary>
        /// Is called when IsValid is changed
        /// </summary>
        private void IsValidChanged()
        {
            // OK stays disabled while the prefix is invalid, so the dialog can only be confirmed
            // with a usable pattern.
            this.btnOk.Enabled = this.IsValid;
        }
    }
}
