/*
 * Keeps one FileSystemWatcher per folder and extension, or per folder and file name for files
 * without an extension, and raises FileChanged only for file paths a caller has registered.
 * GetWatcher registers a path and reuses or creates the shared watcher, and RemoveWatcher
 * unregisters it and disposes the watcher once no registered file in that folder needs it. Clear
 * drops every registration and watcher. Three collections share the state: _folderExtensionWatcher
 * owns the watchers, _filesWatched gates which events are forwarded, and _fileWatcherDic maps each
 * registered path to its watcher.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LANNOLOR.Services;


namespace LANNOLOR.ResultPresenter.ResultTocControl
{
    public class FileWatcherManager
    {
        private static FileWatcherManager _manager;
        /// <summary>
        /// Keyed first by directory, then by filter key: the extension such as ".txt", or the bare
        /// file name when the file has no extension.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, FileSystemWatcher>> _folderExtensionWatcher = new Dictionary<string, Dictionary<string, FileSystemWatcher>>();

        /// <summary>
        /// Matched against event paths with List.Contains, which compares strings exactly and
        /// case-sensitively, so a path only matches if it has the same form as the watcher's
        /// FullPath.
        /// </summary>
        private readonly List<string> _filesWatched = new List<string>();

        private readonly Dictionary<string, FileSystemWatcher> _fileWatcherDic = new Dictionary<string, FileSystemWatcher>();

        public event EventHandler<EventArgs<string>> FileChanged;



        private FileWatcherManager()
        {
        }

        /// <summary>
        /// Created on first access and reused for the rest of the process.
        /// </summary>
        public static FileWatcherManager Instance
        {
            get { return _manager ?? (_manager = new FileWatcherManager()); }
        }

        private FileSystemWatcher NewFileWatcher(string fileFolder, string fileFilter, bool noExtension = false)
        {
            FileSystemWatcher fileWatcher = new FileSystemWatcher
                                                {
                                                    Path = fileFolder,
                                                    NotifyFilter = NotifyFilters.FileName | NotifyFilters.LastWrite | NotifyFilters.CreationTime
                                                };
            // For "C:\data\README" the filter is "README"; for "C:\data\a.txt" it becomes "*.txt",
            // so one watcher covers every .txt file in that folder.
            if (noExtension)
            {
                fileWatcher.Filter = fileFilter;
            }
            else
            {
                fileWatcher.Filter = "*" + fileFilter;
            }
            fileWatcher.Created += new FileSystemEventHandler(watcher_Changed);
            fileWatcher.Changed += new FileSystemEventHandler(watcher_Changed);
            fileWatcher.Deleted += new FileSystemEventHandler(watcher_Changed);
            fileWatcher.Renamed += new RenamedEventHandler(watcher_Renamed);
            fileWatcher.EnableRaisingEvents = true;

            return fileWatcher;
        }

        /// <summary>
        /// A rename can involve two registered paths, so the old name and the new name are each
        /// checked and can each raise FileChanged.
        /// </summary>
        private void watcher_Renamed(object sender, RenamedEventArgs e)
        {

            if (_filesWatched.Contains(e.OldFullPath))
            {
                OnFileChanged(e.OldFullPath);
            }
            if (_filesWatched.Contains(e.FullPath))
            {
                OnFileChanged(e.FullPath);
            }
        }


        /// <summary>
        /// The shared watcher reports every file matching its filter, so unregistered files in the
        /// same folder are ignored here.
        /// </summary>
        private void watcher_Changed(object sender, FileSystemEventArgs e)
        {
            if(_filesWatched.Contains(e.FullPath))
            {
                OnFileChanged(e.FullPath);
            }           
        }


        /// <summary>
        /// Subscribers are called on whatever thread the FileSystemWatcher raises its events on.
        /// </summary>
        protected void OnFileChanged(string filePath)
        {            
            if (FileChanged != null)
                FileChanged.Invoke(this, new EventArgs<string>(filePath));
        }

        public FileSystemWatcher GetWatcher(string filePath)
        {
            FileSystemWatcher watcher = null;

            // Returns null for a missing file, so nothing is registered for it.
            if (!File.Exists(filePath))
            {
                return null;
            }

            if (_filesWatched.Contains(filePath))
            {
                return _fileWatcherDic[filePath];
            }

            string fileFolder = Path.GetDirectoryName(filePath);
            string fileFilter = Path.GetExtension(filePath);

            // there is no file extension
            string fileName = Path.GetFileName(filePath);

            Dictionary<string, FileSystemWatcher> folderDic;

            bool isNewFilter = false;

            bool noExtension = false;

            // A file without an extension is keyed and filtered by its own name, giving it a
            // watcher of its own.
            if(String.IsNullOrEmpty(fileFilter))
            {
                fileFilter = fileName;
                noExtension = true;
            }

            if (String.IsNullOrEmpty(fileFolder) || String.IsNullOrEmpty(fileFilter))
            {
                return null;
            }

            if (!_folderExtensionWatcher.ContainsKey(fileFolder))
            {
                folderDic = new Dictionary<string, FileSystemWatcher>();
                _folderExtensionWatcher.Add(fileFolder, folderDic);
                isNewFilter = true;
            }
            else
            {
                folderDic = _folderExtensionWatcher[fileFolder];
                if (!folderDic.ContainsKey(fileFilter))
                {
                    isNewFilter = true;
                }
                else
                {
                    watcher = folderDic[fileFilter];
                }
            }

            if (isNewFilter)
            {
                watcher = NewFileWatcher(fileFolder, fileFilter, noExtension);
                folderDic.Add(fileFilter, watcher);
            }

            if (!_filesWatched.Contains(filePath))
            {
                _filesWatched.Add(filePath);
            }
            if(watcher != null && !_fileWatcherDic.ContainsKey(filePath))
            {
                _fileWatcherDic.Add(filePath, watcher);
            }
            return watcher;
        }

        /// <summary>
        /// Paths that were never registered are ignored.
        /// </summary>
        public void RemoveWatcher(string filePath)
        {
            if (_filesWatched.Contains(filePath))
            {
                FileSystemWatcher watcher = null;
                // Removed before the search below, so Find does not match this same path and can
                // tell whether another file still shares the watcher.
                _filesWatched.Remove(filePath);
                string extension = Path.GetExtension(filePath);
                string fileFolder = Path.GetDirectoryName(filePath);

                if (String.IsNullOrEmpty(fileFolder))
                {
                    return;
                }

                if (!String.IsNullOrEmpty(extension))
                {
                    //if more than one file uses the same filter
                    string otherFile = _filesWatched.Find(x => Path.GetExtension(x) == extension && Path.GetDirectoryName(x) == fileFolder);
                    // Find returns null when no other registered file in this folder has the
                    // extension, and only then is the shared watcher disposed.
                    if (String.IsNullOrEmpty(otherFile))
                    {
                        watcher = _folderExtensionWatcher[fileFolder][extension];
                    }
                }
                else
                {
                    // Rebuilds the key used for extensionless files in GetWatcher, which is the
                    // file name, so the lookup below finds that file's own watcher.
                    extension = Path.GetFileName(filePath);
                    if (String.IsNullOrEmpty(extension))
                    {
                        return;
                    }
                    watcher = _folderExtensionWatcher[fileFolder][extension];
                }              

                if (watcher != null)
                {
                    watcher.Created -= watcher_Changed;
                    watcher.Changed -= watcher_Changed;
                    watcher.Deleted -= watcher_Changed;
                    watcher.Renamed -= watcher_Renamed;
                    watcher.Dispose();
                    // The folder entry stays in place, possibly empty, and GetWatcher adds a new
                    // watcher to it if needed.
                    _folderExtensionWatcher[fileFolder].Remove(extension);
                }

                if (_fileWatcherDic.ContainsKey(filePath))
                {
                    _fileWatcherDic.Remove(filePath);
                }
            }
        }

        /// <summary>
        /// Unregisters every path and disposes all watchers, so no further FileChanged events come
        /// from them; GetWatcher can start again from empty afterwards.
        /// </summary>
        public void Clear()
        {
            _filesWatched.Clear();

            foreach (KeyValuePair<string, Dictionary<string, FileSystemWatcher>> pair in _folderExtensionWatcher)
            {
                foreach (var extensionWatcher in pair.Value)
                {
                    if(extensionWatcher.Value != null)
                    {
                        extensionWatcher.Value.Changed -= watcher_Changed;
                        extensionWatcher.Value.Deleted -= watcher_Changed;
                        extensionWatcher.Value.Renamed -= watcher_Renamed;
                        extensionWatcher.Value.Dispose();
                    } 
                }               
                pair.Value.Clear(); 
            }
            _folderExtensionWatcher.Clear();
            _fileWatcherDic.Clear();
        }
    }
}
