/*
 * Produces a run of numbered names from a pattern with exactly one placeholder: each GetNextName
 * call formats StartValue plus CurrentIndex times StepSize into the pattern and then advances the
 * index. The constructor checks the pattern through PatternHelper and checks the start value
 * against the placeholder's fixed width. Callers are expected to call CheckEndOfBatch after taking
 * a name, which raises BatchFinished once the index reaches Size.
 */
using Reader_CN_Generator.Utilities.Pattern;
using System;

namespace Reader_CN_Generator.Models
{
    class Batch
    {
        public event BatchFinishedEventHandler BatchFinished;

        public delegate void BatchFinishedEventHandler(object sender);

        public int Size { get; private set; }
        public string Pattern { get; private set; }
        public int CurrentIndex { get; private set; }

        public int StartValue { get; private set; }
        public int StepSize { get; private set; }

        public Batch(int startValue, int size, string pattern, int stepSize)
        {
            Placeholder[] placeholders = PatternHelper.ExtractPlaceholders(pattern);
            if (placeholders.Length == 0)
            {
                throw new ArgumentException("Invalid pattern: " + pattern + " (Pattern does not contain a value placeholder. Expected format is '{0}' or '{0:0000}'. Number of zeroes behind semicolon may vary according to the desired fixed length)");
            }
            else if (placeholders.Length > 1)
            {
                throw new ArgumentException("Invalid pattern: " + pattern + " (Pattern contains multiple placeholders)");
            }

            int numDigits = placeholders[0].NumDigits;
            // Example: with four digits, size 10 and step 5 this is 9999 - 45 = 9954. The last
            // value is then at most 9954 + 45 = 9999, which still fits in four digits.
            int maxValue = (int)Math.Pow(10, numDigits) - 1 - ((size - 1) * stepSize);

            // A placeholder without a fixed width reports zero digits, so only the lower bound
            // applies in that case.
            if (startValue < 0 || (numDigits > 0 && startValue > maxValue))
            {
                throw new ArgumentOutOfRangeException("Start value out of range: " + startValue + " (Value must be between 0 and " + maxValue + ")");
            }
            else if (size < 1)
            {
                throw new ArgumentOutOfRangeException("Batch size out of range: " + size + " (Value cannot be less than 1)");
            }
            else if (stepSize < 1)
            {
                throw new ArgumentOutOfRangeException("Step size out of range: " + stepSize + " (Value cannot be less than 1)");
            }

            this.StartValue = startValue;
            Size = size;
            Pattern = pattern;
            CurrentIndex = 0;
            this.StepSize = stepSize;
        }

        /// <summary>
        /// The post-increment formats the current index before advancing it: with start 100 and
        /// step 5, the first call yields 100 and the second 105.
        /// </summary>
        public string GetNextName()
        {
            return string.Format(Pattern, StartValue + (CurrentIndex++ * StepSize));
        }

        /// <summary>
        /// Raises the event only when the index equals Size exactly, and GetNextName itself never
        /// stops at Size, so the caller decides when to stop taking names.
        /// </summary>
        public void CheckEndOfBatch()
        {
            if (CurrentIndex == Size)
            {
                OnBatchFinished();
            }
        }

        private void OnBatchFinished()
        {
            BatchFinished?.Invoke(this);
        }
    }
}
