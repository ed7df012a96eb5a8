/*
 * Models one node in a tree of profile groups: caption, description, icon, an optional child list
 * and a Parent link that nothing here fills in. Only assigning a new Groups list raises
 * PropertyChanged. Edits inside that list and changes to other properties raise nothing.
 */
#region

using System.Collections.Generic;
using System.ComponentModel;
using WPFLocalization;

#endregion

namespace LorleVia.Controls
{
    public class ProfileGroup : INotifyPropertyChanged
    {
        #region Fields

        private List<ProfileGroup> _groups;
        private string _caption;

        #endregion

        #region Constructors and Destructors

        public ProfileGroup()
        {
            IsSelectable = false;
        }

        #endregion

        #region Public Properties

        public bool HasGroups
        {
            // A null list and an empty list both count as having no children.
            get { return this.Groups != null && this.Groups.Count > 0; }
        }

        public object Tag { get; set; }

        public string Caption
        {
            get
            {
                string result;
                // An explicit caption wins over CaptionId, even when CaptionId is also set.
                if (!string.IsNullOrEmpty(_caption))
                {
                    result = _caption;
                }
                else if (!string.IsNullOrEmpty(CaptionId))
                {
                    result = LocExtension.GetString(CaptionId);
                    // A lookup result that is empty or starts with "[Resource:" counts as missing,
                    // so the key itself is shown. An unresolved CaptionId "Simple" displays as
                    // "Simple".
                    if (string.IsNullOrEmpty(result) || result.StartsWith("[Resource:"))
                    {
                        result = CaptionId;
                    }
                }
                else
                {
                    result = null;
                }
                return result;
            }
            set { this._caption = value; }
        }

        public string CaptionId { get; set; }

        public string Description { get; set; }

        public bool IsSelectable { get; set; }

        public bool DescriptionVisible
        {
            get { return !string.IsNullOrEmpty(Description); }
        }

        public List<ProfileGroup> Groups
        {
            get { return this._groups; }
            set
            {
                this._groups = value;
                // Raised on every assignment, including null or the same list again.
                this.NotifyPropertyChanged("Groups");
            }
        }


        public ProfileGroup Parent { get; set; }

        public ProfileGroupIcons Icon { get; set; }

        public string Identity { get; set; }

        #endregion

        #region Public Methods and Operators

        public override string ToString()
        {
            // May return null when neither Caption nor CaptionId is set.
            return Caption;
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Methods

        private void NotifyPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        #endregion
    }
}
