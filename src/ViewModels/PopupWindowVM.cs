/*
 * Runs a tray-icon dictionary popup. When the icon is left-clicked, text capture turns on.
 * Captured text under the cursor arrives through TextCaptureCallback and is marshalled to the UI
 * dispatcher. There the main window is moved to the cursor, and LookupText splits the text into
 * dictionary entries with ParseText. Those entries feed SelectedWords and SelectedWord for
 * binding, and ViewVisible shows or hides the window. All word and phrase rows are loaded into
 * memory once at construction. Whether the app starts at logon is kept only in the current user's
 * registry Run key.
 */
using cidianreader.Helpers;
using cidianreader.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Forms;
using Application = System.Windows.Application;

namespace cidianreader.ViewModels
{
    public class PopupWindowVM : BaseVM, IDisposable
    {
        /// <summary>
        /// The presence of this value name under the Run key is the whole startup setting.
        /// </summary>
        private const string RegKeyName = "cidianreader";
        private const string StartupRegPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";

        private System.Windows.Forms.NotifyIcon _notifyIcon;
        private TextCapture _textCapture;
        private DictionaryEntities _dictionary;
        /// <summary>
        /// Both maps are keyed by the entry's own text and filled once in the constructor;
        /// ParseText reads them for every lookup.
        /// </summary>
        private Dictionary<string, WordEntry> CedictWords;
        private Dictionary<string, PhraseEntry> CedictPhrases;        

        private MenuItem runAutomaticallyMenuItem;

        /// <summary>
        /// In design mode the constructor returns at once, so the icon, capture, dictionaries and
        /// menu all stay null.
        /// </summary>
        public PopupWindowVM()
        {
            // Design mode
            if (DesignerProperties.GetIsInDesignMode(new DependencyObject())) return;

            // Each click reads the registry state, writes its inverse, and copies the new state
            // into the check mark.
            runAutomaticallyMenuItem = new MenuItem("Run automatically at startup", (c, e) =>
            {
                // toggle
                this.runAutomaticallyMenuItem.Checked = this.IsStartAutomatically = !this.IsStartAutomatically;
            })
            {
                Checked = this.IsStartAutomatically
            };

            // Create notification icon
            _notifyIcon = new System.Windows.Forms.NotifyIcon
            {
                Visible = true,
                Icon = cidianreader.Properties.Resources.dark,
                ContextMenu = new System.Windows.Forms.ContextMenu(new MenuItem[] 
                {
                    runAutomaticallyMenuItem,
                    new MenuItem("About", (c, e) => { new Views.AboutView().ShowDialog(); }),
                    new MenuItem("-"),
                    new MenuItem("Exit", (c, e) => { System.Windows.Application.Current.Shutdown(); })
                })
            };

            // Capture starts out stopped; it only runs while Enabled is true.
            _textCapture = new TextCapture();
            _textCapture.CapturedText += new TextCapture.CapturedTextHandler(TextCaptureCallback);


            // Load the dictionary database file
            var entityString = new System.Data.EntityClient.EntityConnectionStringBuilder();

            // Set the provider name.
            entityString.Provider = "System.Data.SQLite";

            // Set the provider-specific connection string.
            string path = AppDomain.CurrentDomain.BaseDirectory;
            // The database file is expected in the application's base directory.
            entityString.ProviderConnectionString = String.Format("data source={0}cidianreader.db", path);

            // Set the Metadata location.
            entityString.Metadata = @"res://*/Models.DictionaryModel.csdl|res://*/Models.DictionaryModel.ssdl|res://*/Models.DictionaryModel.msl";


            // The context is built from this connection string and is then only used to load the
            // two tables below.
            _dictionary = new DictionaryEntities(entityString.ToString());

            // ToDictionary throws on duplicate keys. After this load, lookups never touch the
            // database.
            CedictWords = _dictionary.WordEntries.ToDictionary(w => w.Word, w => w);
            CedictPhrases = _dictionary.PhraseEntries.ToDictionary(p => p.Phrase, p => p);


            // Register handler on left click
            this._notifyIcon.MouseClick += (s, e) =>
            {
                // Only left clicks toggle; right clicks open the context menu.
                if (e.Button != MouseButtons.Left) return;
                // toggle reading
                this.Enabled = !this.Enabled;
                // Toggling in either direction hides any popup that is showing.
                this.ViewVisible = false;
            };

            // Start disabled by default
            this.Enabled = false;
        }


        // Callback for text capture
        private void TextCaptureCallback(string selected_text, System.Drawing.Point cursorlocation)
        {
            // Invoke onto UI thread
            Application.Current.Dispatcher.Invoke(
                new TextCapture.CapturedTextHandler((stext, clocation) => 
                {
                    // Update location
                    this.ViewLocation = clocation;

                    // Update text
                    // Try and parse chinese text
                    if (string.IsNullOrWhiteSpace(stext) || !LookupText(stext))
                    {
                        // Hide if not Chinese
                        this.ViewVisible = false;
                    } 
                    else
                        this.ViewVisible = true;
                }), 
                new object[] { selected_text, cursorlocation });
        }

        /// <summary>
        /// True whenever the value exists under the current user's Run key, whatever it contains.
        /// </summary>
        public bool IsStartAutomatically
        {
            get
            {
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(StartupRegPath, false))
                {
                    var value = key.GetValue(RegKeyName);

                    return value != null;
                }
            }
            set
            {
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(StartupRegPath, true))
                {
                    if (value)
                    {
                        // Stores the path of the executing assembly so Windows launches it at
                        // logon; false deletes the value without throwing if it is absent.
                        key.SetValue(RegKeyName, Assembly.GetExecutingAssembly().Location);
                    }
                    else key.DeleteValue(RegKeyName, false);
                }

                this.NotifyPropertyChanged(() => IsStartAutomatically);
            }
        }

        /// <summary>
        /// Write-only: it sets the main window's top-left corner to the cursor's screen pixel
        /// coordinates, with no unit conversion.
        /// </summary>
        public System.Drawing.Point ViewLocation
        {
            set
            {
                var w = Application.Current.MainWindow;
                w.Top = value.Y;
                w.Left = value.X;
            }
        }

        /// <summary>
        /// Write-only. Hiding also clears SelectedWords, but SelectedWord keeps its last value
        /// because the SelectedWords setter only picks a word for non-null input.
        /// </summary>
        public bool ViewVisible
        {
            set
            {
                var w = Application.Current.MainWindow;
                if (value)
                {
                    w.Show();
                }
                else
                {
                    w.Hide();
                    SelectedWords = null;
                }
            }
        }

        /// <summary>
        /// The state lives in the capture timer. Setting it also swaps the tray icon and tooltip,
        /// so both always match it.
        /// </summary>
        public bool Enabled
        {
            get { return _textCapture.IsCapturing; }
            set
            {
                _textCapture.IsCapturing = value;
                this.NotifyPropertyChanged(() => this.Enabled);
                _notifyIcon.Icon = value ? cidianreader.Properties.Resources.cidianreader : cidianreader.Properties.Resources.dark;
                _notifyIcon.Text = value ?
                     "Cidianreader Chinese-English Dictionary (Enabled)" :
                     "Cidianreader Chinese-English Dictionary (Disabled)";
            }
        }

        /// <summary>
        /// Gives the popup window keyboard focus when the mouse enters it.
        /// </summary>
        public void MouseOverWindow()
        {
            var w = Application.Current.MainWindow;
            w.Focus();
        }

        private IEnumerable<EntryVM> _SelectedWords;
        private EntryVM _SelectedWord;
        /// <summary>
        /// In design mode a fixed sample list is returned so the designer has mixed entries to
        /// render.
        /// </summary>
        public IEnumerable<EntryVM> SelectedWords
        {
            get 
            {
                if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                {
                    return new EntryVM[]
                    {
                        new EntryVM { Entry = new NonChineseEntry("sdf") },
                        new EntryVM { Entry = new PhraseEntry() },
                        new EntryVM { Entry = new NonChineseEntry("asbsd.") },
                        new EntryVM { Entry = new WordEntry() },
                        new EntryVM { Entry = new NonChineseEntry("sdfadf") }                        
                    };
                }
                else return _SelectedWords; 
            }
            // Picks the first entry that is not a NonChineseEntry. For example, non-Chinese "ab",
            // then a word, then a phrase selects the word.
            set
            {
                _SelectedWords = value;
                this.NotifyPropertyChanged(() => this.SelectedWords);
                if (value != null)
                    SelectedWord = value.Except(value.Where(v => v.Entry is NonChineseEntry)).FirstOrDefault();
            }
        }

        /// <summary>
        /// The design-mode value is the second sample, the PhraseEntry.
        /// </summary>
        public EntryVM SelectedWord
        {
            get 
            {
                if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                {
                    return this.SelectedWords.ElementAt(1);
                }
                else return _SelectedWord; 
            }
            set 
            { 
                _SelectedWord = value; 
                this.NotifyPropertyChanged(() => this.SelectedWord); 
            }
        }


        // Determines whether all text in view should be replaced
        public bool LookupText(string selected_text)
        {
            // Only lookup when enabled
            if (!this.Enabled)
                return false;            

            // Clean up text
            selected_text = selected_text.Trim();
            // Line breaks become spaces, so multi-line captures parse as one string; spaces end up
            // inside NonChineseEntry segments.
            selected_text = selected_text.Replace('\r', ' ');
            selected_text = selected_text.Replace('\n', ' ');

            // Parses the text by building maximal-munch vocabulary words
            IEnumerable<EntryVM> entries = ParseText(selected_text).Select(e => new EntryVM { Entry = e }).ToList();
            // Only text with at least one Chinese entry replaces the shown list; otherwise
            // SelectedWords is left untouched and false hides the popup.
            if (entries.Any(w => !(w.Entry is NonChineseEntry)))
            {
                SelectedWords = entries;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Splits text recursively, left to right, into non-Chinese runs, longest matching phrases
        /// and single-character words, with one recursion level per segment. For example, "x中国"
        /// gives NonChinese "x" and then ParseText("中国"), which emits that phrase if the phrase map
        /// has it.
        /// </summary>
        public IEnumerable<IEntry> ParseText(string text)
        {
            List<IEntry> entryList = new List<IEntry>();
            if (string.IsNullOrEmpty(text))
                return entryList;

            string nonchinese = "";
            // A first character counts as Chinese only if it is itself a known single-character
            // word, so Han characters missing from the word map are gathered as non-Chinese text.
            if (!CedictWords.ContainsChineseWord<string, WordEntry>(text[0].ToString()))
            {
                for (int i = 0; i < text.Length; i++)
                {
                    if (CedictWords.ContainsChineseWord<string, WordEntry>(text[i].ToString()))
                    {
                        // The run is never empty here, because index 0 already failed this same
                        // check.
                        entryList.Add(new NonChineseEntry(nonchinese));
                        entryList.AddRange(ParseText(text.Substring(i)));
                        return entryList;
                    }
                    nonchinese += text[i];
                }
                entryList.Add(new NonChineseEntry(nonchinese));
            }
            else
            {
                // find phrase
                PhraseEntry entry = null;
                for (int i = 0; i < text.Length; i++)
                {
                    // At i = 0 the whole text is tried, and shorter prefixes follow, so the
                    // longest phrase wins; the empty prefix is never tried.
                    if (CedictPhrases.TryGetChineseWord<string, PhraseEntry>(text.Substring(0, text.Length - i), out entry))
                    {
                        entryList.Add(entry);
                        entryList.AddRange(ParseText(text.Substring(text.Length - i)));
                        return entryList;
                    }
                }

                // Could not find phrase, should be a word instead
                // there should be exactly one (or none)
                WordEntry word = null;
                // text[0] has already passed ContainsChineseWord, which uses the same conversion,
                // so this lookup finds it; parsing then goes on from index 1.
                if (CedictWords.TryGetChineseWord<string, WordEntry>(text[0].ToString(), out word))
                    entryList.Add(word);
                entryList.AddRange(ParseText(text.Substring(1)));
            }

            return entryList;            
        }

        /// <summary>
        /// Disposing the NotifyIcon removes the tray icon; the dictionary context and text capture
        /// are not disposed here.
        /// </summary>
        public void Dispose()
        {
            if (this._notifyIcon != null)
                this._notifyIcon.Dispose();
        }
    }
}
