/*
 * Bindable message entry with a title, text, message type and image type, plus an expand flag.
 */
using DalveTro.Mvvm;
using System;

namespace DalveTro.Models
{
    public class MessageServer : BaseViewModel
    {
        public bool IsExpand
        {
            get
            {
                return _isExpand;
            }
            set
            {
                if (_isExpand == value)
                    return;
                _isExpand = value;
                // ShowDetails derives from IsExpand, so both are announced on each change; the
                // other properties raise no change notice.
                NotifyPropertyChanged(() => IsExpand);
                NotifyPropertyChanged(() => ShowDetails);
            }
        }

        public ImageMessageType ImageMessageType { get; set; }
        public bool ShowDetails
        {
            get { 
                return !IsExpand;
            }
        }
        bool _isExpand;

        public string Title { get; set; }

        public string Message { get; set; }
        public MessageType MessageType { get; set; }

        /// <summary>
        /// Exposes MessageType as its integer value.
        /// </summary>
        public int Type {
            get => (int)MessageType;
        }

    }
}
