using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Automation;
using System.Windows.Threading;
using System.Windows;
using System.Windows.Input;
using Cursor = System.Windows.Forms.Cursor;

namespace cidianreader
{
    /// <summary>
    /// Polls the UI Automation element under the mouse once per second and raises CapturedText with
    /// its text.
    /// </summary>
    public class TextCapture
    {
        // Polls the element under the cursor with a DispatcherTimer
        private System.Windows.Threading.DispatcherTimer _dt;
        private int _currentProcessID = -1;
        private AutomationElement _currentElement = null;

        // Delegate and Event
        public delegate void CapturedTextHandler(string selectedText, System.Drawing.Point point);
        public event CapturedTextHandler CapturedText;
        // Gets or sets whether we're capturing text
        public bool IsCapturing
        {
            // Capturing is exactly the running state of the timer, so Start and Stop here are the
            // only switch.
            get { return _dt.IsEnabled; }
            set
            {
                if (value)
                    _dt.Start();
                else
                    _dt.Stop();
            }
        }

        public TextCapture()
        {
            // Get current process ID so we don't reaccquire our own dictionary
            Process currentProcess = Process.GetCurrentProcess();
            _currentProcessID = currentProcess.Id;
            
            _dt = new System.Windows.Threading.DispatcherTimer()
            {
                Interval = TimeSpan.FromSeconds(1)
            };
            // The DispatcherTimer ticks on the thread that created it, so GetText runs on the UI
            // thread.
            _dt.Tick += GetText;
        }

        // Get the text we are hovering over
        public void GetText(object sender, EventArgs e)
        {
            try
            {
                System.Drawing.Point cursorLocation = System.Windows.Forms.Cursor.Position;
                _currentElement = AutomationElement.FromPoint(
                    new Point(cursorLocation.X, cursorLocation.Y));

                // If we are hovering over nothing or over our own process
                // no need to continue
                if (_currentElement == null || _currentProcessID == _currentElement.Current.ProcessId)
                    return;                

                Console.WriteLine(_currentElement.Current.ProcessId);

                object pattern;
                // Elements without a value pattern report their Name instead; pattern is then null
                // and the block below is skipped.
                if (!_currentElement.TryGetCurrentPattern(ValuePattern.Pattern, out pattern))
                    OnCapturedText(_currentElement.Current.Name, cursorLocation);

                ValuePattern valuePattern = pattern as ValuePattern;
                if (valuePattern != null)
                {
                    string text = valuePattern.Current.Value.Trim();
                    // Text that parses as a URI, which includes most plain relative strings, falls
                    // back to the element Name.
                    if (Uri.IsWellFormedUriString(text, UriKind.RelativeOrAbsolute))
                        OnCapturedText(_currentElement.Current.Name, cursorLocation);
                    else                    
                        OnCapturedText(text, cursorLocation);
                }
                
            }
            catch (Exception ex)
            {
                Console.WriteLine(string.Format("Exception capturing text: {0}", ex.Message));
            }
        }

        // Process white list
        private IEnumerable<string> _processWhiteList
        {
            get
            {
                return new string[] { "cidianreader", "devenv", "explorer" };
            }
        }


        // Event wrapper
        private void OnCapturedText(string text, System.Drawing.Point point)
        {
            // Don't pop up unless we have at least some text
            if (string.IsNullOrWhiteSpace(text))
                return;

            var handler = CapturedText;
            // Copying to a local keeps the null check and the call on the same delegate.
            if (handler != null)
            {
                handler(text, point);                
            }
        }
    }
}
