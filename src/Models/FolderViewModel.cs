/*
 * Tree model of drives and folders for a check-box tree, with lazy loading and tri-state check
 * propagation. CreateFolders builds one node per drive, each with a placeholder child so the node
 * has something to expand; setting IsExpand replaces the children with the real subfolders from
 * disk. Checking a node pushes the value down to its loaded children and asks the parent to
 * recompute its state from all of its children, which can make the parent indeterminate (null).
 * Nodes raise PropertyChanged for IsExpand and IsChecked.
 */
using System;
using System.Collections.Generic;

using System.IO;
using System.ComponentModel;

namespace DalveTro.Models
{
    public class FolderViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Returns the children of a throwaway root. The drive nodes get no parent link, so their
        /// check state never feeds back to the root.
        /// </summary>
        public static List<FolderViewModel> CreateFolders()
        {
            var  root = new FolderViewModel("root");
            foreach (var item in DriveInfo.GetDrives())
            {
                var fol = new FolderViewModel(item.Name) { Path = item.Name };
                // Placeholder child with no Path, replaced when the drive is expanded.
                fol.Children.Add(new FolderViewModel("ttt"));
                root.Children.Add(fol);
            }
            return root.Children;
        }


        FolderViewModel _parent;
        /// <summary>
        /// Full path that IsExpand uses to list subfolders; it is set for drives and listed folders
        /// and left null for placeholders.
        /// </summary>
        public string Path;

        public bool IsExpand
        {
            get
            {
                return _isExpand;
            }
            // Runs on every assignment, true or false. Children are relisted from disk, replacing
            // earlier nodes and their check states, and the new nodes start unchecked. A folder
            // that cannot be read, or a drive that is not ready, lists no children.
            set
            {
                _isExpand = value;
                var dir = new DirectoryInfo(Path);
                Children.Clear();
                DirectoryInfo[] dirs;
                try { dirs = dir.GetDirectories("*"); }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException) { dirs = new DirectoryInfo[0]; }
                foreach (var item in dirs)
                {
                    var fol = new FolderViewModel(item.Name) { Path = item.FullName };
                    fol.Children.Add(new FolderViewModel("ttt"));
                    Children.Add(fol);
                    foreach (var i in Children)
                    {
                        // The parent link lets each child's check change reach this node's
                        // VerifyCheckState.
                        i._parent = this;
                    }
                }
                OnPropertyChanged("IsExpand");
            }
        }
        bool _isExpand;

        List<FolderViewModel> _children;
        public List<FolderViewModel> Children
        {
            get
            {
                return _children;
            }
            private set
            {
                _children = value;
                foreach (var i in value)
                {
                    i._parent = this;
                }
            }
        }

        public string Name { get; private set; }

        bool? _isChecked = false;

        private FolderViewModel(string name)
        {
            this.Name = name;
            this.Children = new List<FolderViewModel>();
        }

        public bool? IsChecked
        {
            get { return _isChecked; }
            set { this.SetIsChecked(value, true, true); }
        }

        void SetIsChecked(bool? value, bool updateChildren, bool updateParent)
        {
            // Returning on an unchanged value is what ends the recursion up and down the tree.
            if (value == _isChecked)
                return;

            _isChecked = value;

            if (updateChildren && _isChecked.HasValue)
                this.Children.ForEach(c => c.SetIsChecked(_isChecked, true, false));

            if (updateParent && _parent != null)
                _parent.VerifyCheckState();
            
            this.OnPropertyChanged("IsChecked");
        }

        /// <summary>
        /// Takes the value shared by all children, or null as soon as two differ: true, true, false
        /// gives null. It sets this node without pushing the value down again, which would
        /// overwrite the mixed children, and then continues upward.
        /// </summary>
        void VerifyCheckState()
        {
            bool? state = null;
            for (int i = 0; i < this.Children.Count; ++i)
            {
                bool? current = this.Children[i].IsChecked;
                if (i == 0)
                {
                    state = current;
                }
                else if (state != current)
                {
                    state = null;
                    break;
                }
            }
            this.SetIsChecked(state, false, true);
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        void OnPropertyChanged(string prop)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(prop));
        }

        #endregion
    }
}
