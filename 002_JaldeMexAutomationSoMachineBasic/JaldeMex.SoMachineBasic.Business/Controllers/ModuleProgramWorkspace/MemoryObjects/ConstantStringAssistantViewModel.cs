/*
 * Packs a text into consecutive constant words starting at StartIndex, and reads it back again.
 * Applying encodes the text with code page 1252 and stores two bytes per word, the first byte low
 * and the second high, each word as a decimal 16-bit number. A zero byte ends the text. Reading
 * walks the project's ConstantWords list from StartIndex and stops at the first missing word,
 * unparsable value or zero byte, then puts the decoded text back into Text. Cancelling only
 * rereads the stored words, discarding the edited text.
 */
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.MemoryObjects
{
    /// <summary>
    /// The string assistant of the constant words: a text written into consecutive %KW from a
    /// start index, two characters a word (first in the low byte), ended by a zero byte.
    /// </summary>
    public class ConstantStringAssistantViewModel : INotifyPropertyChanged
    {
        private readonly ISoMachineBasicContext _context;
        /// <summary>
        /// Never null: the setter turns null into an empty string.
        /// </summary>
        private string _text = string.Empty;
        private ICommand _applyConstantStringCommand;
        private ICommand _cancelConstantStringCommand;

        public ConstantStringAssistantViewModel(ISoMachineBasicContext context)
        {
            _context = context;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public int StartIndex { get; private set; }

        public string Text
        {
            get { return _text; }
            set
            {
                _text = value ?? string.Empty;
                OnPropertyChanged("Text");
            }
        }

        public ICommand ApplyConstantStringCommand
        {
            // Created on first use and reused afterwards, so bindings always see the same command
            // instance.
            get { return _applyConstantStringCommand ?? (_applyConstantStringCommand = new RelayCommand(p => ApplyConstantString())); }
        }

        public ICommand CancelConstantStringCommand
        {
            // Cancel discards the edit by reloading the text from the stored words; nothing is
            // written.
            get { return _cancelConstantStringCommand ?? (_cancelConstantStringCommand = new RelayCommand(p => ReadConstantString())); }
        }

        /// <summary>
        /// Starts the string at %KW<paramref name="index"/> and shows the text already stored there.
        /// </summary>
        public void SetStartIndex(int index)
        {
            StartIndex = index;
            // Reloads at once, so the shown text always matches the words from the new start.
            ReadConstantString();
        }

        private void ApplyConstantString()
        {
            var bytes = Encoding.GetEncoding(1252).GetBytes(Text);
            // Writes bytes.Length / 2 + 1 words, which always leaves room for a zero terminator.
            // For example, "AB" fills word 0 and writes word 1 as 0, "ABC" puts C in the low byte
            // of word 1 with a zero high byte, and an empty text writes a single 0.
            for (var word = 0; word <= bytes.Length / 2; word++)
            {
                // Positions past the end of the bytes are padded with 0, and that padding is what
                // ends the text on reading.
                var low = 2 * word < bytes.Length ? bytes[2 * word] : 0;
                var high = 2 * word + 1 < bytes.Length ? bytes[2 * word + 1] : 0;
                ((ConstantWord)_context.CurrentProject.SoftwareConfiguration.GetOrAddMemoryObject("%KW" + (StartIndex + word))).Value = ((short)(low | (high << 8))).ToString(CultureInfo.InvariantCulture);
            }
        }

        private void ReadConstantString()
        {
            var bytes = new System.Collections.Generic.List<byte>();
            // Has no end condition of its own: it always stops, because index eventually reaches
            // words.Count and the missing word triggers the break.
            for (var index = StartIndex; ; index++)
            {
                var words = _context.CurrentProject.SoftwareConfiguration.ConstantWords;
                // Looks up by position in the ConstantWords list, while ApplyConstantString writes
                // by %KW address.
                var word = index < words.Count ? words[index] : null;
                short value;
                if (word == null || !short.TryParse(word.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                {
                    break;
                }
                var low = (byte)(value & 0xFF);
                var high = (byte)((value >> 8) & 0xFF);
                // A zero low byte ends the text before the high byte is examined, so any bytes
                // after a terminator are ignored.
                if (low == 0)
                {
                    break;
                }
                bytes.Add(low);
                if (high == 0)
                {
                    break;
                }
                bytes.Add(high);
            }
            Text = Encoding.GetEncoding(1252).GetString(bytes.ToArray());
        }

        private void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
