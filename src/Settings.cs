/*
 * Holds the options that drive WorkerClass. These are the install folder, the search patterns of
 * files to scan, the attribute prefixes whose quoted values are file references, and a table from
 * a moved file's extension to the patterns of files that may refer to it, plus the ask flag and
 * the backup folder. The bool constructor builds defaults from the registry and fixed tables, and
 * the parameterless one serves XmlSerializer. Load reads settings.xml beside the executing
 * assembly and falls back to defaults on failure. It then rebuilds FileExtensions from
 * AutoExtList, because that list is not saved. AutoExt later narrows FileExtensions to the
 * patterns a given set of moves needs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace L3DDateiOrg
{
    /// <summary>
    /// Einstellungen
    /// </summary>
    [Serializable]
    public class Settings
    {
        // Pfad zum Zug3d Verzeichnis
        private string l3dPath;
        // Welche Files überprüft werden sollen
        List<Pair<string, bool>> fileExtensions;
        // Welche Files gesucht und angepasst werden sollen
        List<Pair<string, List<string>>> autoExtList;
        // Nachfragen ob Files geändert werden sollen
        private bool ask;
        /// <summary>
        /// Folder that receives copies of files before WorkerClass overwrites them; null or empty
        /// turns backups off there.
        /// </summary>
        private string backup;

        // welche Properties ausgelesen werden können
        List<Pair<string, bool>> xmlProperties;

        /// <summary>
        /// Used by XmlSerializer; every field keeps its default until the XML fills it.
        /// </summary>
        public Settings(){ }
        /// <summary>
        /// Erstelle die Einstellungen aus altem Programm
        /// </summary>
        public Settings(bool fake )
	    {            
            // Set directly first so the path is empty rather than null if the registry read fails.
            l3dPath = "";
            try
            {
                // If the key is missing, GetValue returns null and the L3dPath setter throws on
                // it. The empty catch then keeps the empty path set above.
                L3dPath = (string)Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\SOFTWARE\Loksim-Group\Install\", "InstallDataDirPath", "");
                // The stored value may name a file instead of a folder; in that case its
                // containing folder is used.
                if (File.Exists(L3dPath))
                {
                    L3dPath = Path.GetDirectoryName(l3dPath);
                }
            }
            catch (Exception)
            {
            }
            ask = true;
            // The default backup folder lies inside the user's documents folder.
            backup = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\l3dDateiOrgBackUp";
            // Each entry pairs a search pattern with a flag, and WorkerClass scans only patterns
            // flagged true. When Load builds these defaults, it replaces this list right after
            // with one built from autoExtList.
            fileExtensions = new List<Pair<string, bool>>();
            
            // Files
            fileExtensions.Add(new Pair<string, bool>("*.l3dgrp", true));
            fileExtensions.Add(new Pair<string, bool>("*.el3dgrp", true));
            fileExtensions.Add(new Pair<string, bool>("*.l3dkbs", true));
            fileExtensions.Add(new Pair<string, bool>("*.l3dstr", true));
            fileExtensions.Add(new Pair<string, bool>("*.l3dfpl", true));
            fileExtensions.Add(new Pair<string, bool>("*.l3dobj", false));
            fileExtensions.Add(new Pair<string, bool>("*.el3dobj", false));
            fileExtensions.Add(new Pair<string, bool>("*.l3dfont", false));
            fileExtensions.Add(new Pair<string, bool>("*.l3dlok", false));
            fileExtensions.Add(new Pair<string, bool>("*.l3dsky", false));
            fileExtensions.Add(new Pair<string, bool>("*.l3dwth", false));

            // Properties
            xmlProperties = new List<Pair<string, bool>>();
            // Name
            xmlProperties.Add(new Pair<string, bool>("Name=\"", true));
            // FilePicture
            xmlProperties.Add(new Pair<string, bool>("FilePicture=\"", true));
            // TextureFile
            xmlProperties.Add(new Pair<string, bool>("TextureFile=\"", true));
            // RAILVALUE
            xmlProperties.Add(new Pair<string, bool>("RAILVALUE=\"", true));
            // File
            xmlProperties.Add(new Pair<string, bool>("File=\"", true));
            // Datei
            xmlProperties.Add(new Pair<string, bool>("Datei=\"", true));
            // Texture
            xmlProperties.Add(new Pair<string, bool>("Texture=\"", true));
            // TextureNorth
            xmlProperties.Add(new Pair<string, bool>("TextureNorth=\"", true));
            // TextureSouth
            xmlProperties.Add(new Pair<string, bool>("TextureSouth=\"", true));
            // TextureEast
            xmlProperties.Add(new Pair<string, bool>("TextureEast=\"", true));
            // TextureWest
            xmlProperties.Add(new Pair<string, bool>("TextureWest=\"", true));
            // TextureAbove
            xmlProperties.Add(new Pair<string, bool>("TextureAbove=\"", true));
            // WeatherFile
            xmlProperties.Add(new Pair<string, bool>("WeatherFile=\"", true));

            // Maps a moved file's extension, dot included, to the patterns of files that can refer
            // to it. AutoExt and Load both read this table.
            autoExtList = new List<Pair<string, List<string>>>();

            // The entries are filled through fixed indices, so each index must match the order of
            // the Adds. Inserting an entry shifts every later index.
            autoExtList.Add(new Pair<string, List<string>>(".l3dgrp", new List<string>()));
            autoExtList[0].second.Add("*.l3dstr");
            autoExtList[0].second.Add("*.el3dgrp");
            autoExtList.Add(new Pair<string, List<string>>(".l3dkbs", new List<string>()));
            autoExtList[1].second.Add("*.l3dfpl");
            autoExtList.Add(new Pair<string, List<string>>(".l3dstr", new List<string>()));
            autoExtList[2].second.Add("*.l3dkbs");
            autoExtList.Add(new Pair<string, List<string>>(".l3dobj", new List<string>()));
            autoExtList[3].second.Add("*.l3dgrp");
            autoExtList[3].second.Add("*.el3dgrp");
            autoExtList[3].second.Add("*.l3dstr");
            autoExtList.Add(new Pair<string, List<string>>(".l3dfont", new List<string>()));
            autoExtList[4].second.Add("*.el3dgrp");
            autoExtList[4].second.Add("*.l3dgrp");
            autoExtList.Add(new Pair<string, List<string>>(".bmp", new List<string>()));
            autoExtList[5].second.Add("*.l3dobj");
            autoExtList[5].second.Add("*.el3dobj");
            autoExtList[5].second.Add("*.l3dstr");
            autoExtList[5].second.Add("*.l3dfont");
            autoExtList[5].second.Add("*.l3dlok");
            // "*.l3drail" is absent from the default fileExtensions, so AutoExt can only enable it
            // after Load has rebuilt that list.
            autoExtList[5].second.Add("*.l3drail");
            autoExtList[5].second.Add("*.l3dwth");
            autoExtList.Add(new Pair<string, List<string>>(".wav", new List<string>()));
            autoExtList[6].second.Add("*.l3dlok");
            autoExtList[6].second.Add("*.l3dfpl");
            autoExtList.Add(new Pair<string, List<string>>(".l3drail", new List<string>()));
            autoExtList[7].second.Add("*.l3dstr");
            autoExtList.Add(new Pair<string, List<string>>(".l3dwth", new List<string>()));
            autoExtList[8].second.Add("*.l3dsky");
            autoExtList.Add(new Pair<string, List<string>>(".l3dsky", new List<string>()));
            autoExtList[9].second.Add("*.l3dfpl");
            autoExtList.Add(new Pair<string, List<string>>(".png", new List<string>()));
            autoExtList[10].second.Add("*.l3dobj");
            autoExtList[10].second.Add("*.el3dobj");
            autoExtList[10].second.Add("*.l3dstr");
            autoExtList[10].second.Add("*.l3dfont");
            autoExtList[10].second.Add("*.l3dlok");
            autoExtList[10].second.Add("*.l3drail");
            autoExtList[10].second.Add("*.l3dwth");
            autoExtList.Add(new Pair<string, List<string>>(".tga", new List<string>()));
            autoExtList[11].second.Add("*.l3dobj");
            autoExtList[11].second.Add("*.el3dobj");
            autoExtList[11].second.Add("*.l3dstr");
            autoExtList[11].second.Add("*.l3dfont");
            autoExtList[11].second.Add("*.l3dlok");
            autoExtList[11].second.Add("*.l3drail");
            autoExtList[11].second.Add("*.l3dwth");

        }

        /// <summary>
        /// aktiviert die filetype die für die Änderung dieses Files wichtig sind.
        /// </summary>
        /// <param name="list">liste mit allen änderungen</param>
        public void AutoExt(List<Pair<string, string>> list)
        {
            // All flags are cleared first, so only patterns required by the given moves end up on;
            // an empty list leaves everything off. Example: a single move of "\A\tree.bmp" enables
            // *.l3dobj, *.el3dobj, *.l3dstr, *.l3dfont, *.l3dlok, *.l3drail and *.l3dwth where
            // present.
            for (int i = 0; i < fileExtensions.Count; i++)
            {
                fileExtensions[i].second = false;
            }

            // The first member of each pair is the source path; a path without extension yields ""
            // and matches no key.
            foreach (Pair<string,string> p in list)
            {
                // GetExtension keeps the dot and the case; the case is ignored, so ".BMP" matches
                // ".bmp" in the table.
                string ext = Path.GetExtension(p.first);

                // Linear scan of the table; it is small and fixed in size.
                foreach (Pair<string, List<string>> pl in autoExtList)
                {
                    if (pl.first.Equals(ext, StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (string s in pl.second)
                        {
                            Pair<string, bool> newP = new Pair<string,bool>(s, false);
                            // Pair's Equals compares only the first member, so IndexOf finds
                            // the entry whatever its flag.
                            int index = fileExtensions.IndexOf(newP);
                            // Patterns that are not in fileExtensions give -1 and are skipped.
                            if (index != -1)
                            {
                                fileExtensions[index].second = true;
                            }
                        }
                        // Only the first entry with a matching key is used; any later entry with
                        // the same key is ignored.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// List FileExtensions
        /// </summary>
        [XmlIgnore]
        public List<Pair<string, bool>> FileExtensions
        {
            // Not serialized, so changes here are not saved; Load rebuilds the list from
            // AutoExtList.
            get { return fileExtensions; }
            set { fileExtensions = value; }
        }

        /// <summary>
        /// XML properties
        /// </summary>
        public List<Pair<string, bool>> XmlProperties
        {
            // Saved with the settings; CheckMovedFile in WorkerClass follows only entries whose
            // flag is true.
            get { return xmlProperties; }
            set { xmlProperties = value; }
        }

        /// <summary>
        /// Liste für AutoExt
        /// </summary>
        public List<Pair<string, List<string>>> AutoExtList
        {
            // Saved with the settings, and the only source Load uses to rebuild FileExtensions.
            get { return autoExtList; }
            set { autoExtList = value; }
        }
 

        /// <summary>
        /// Path to Zug3D installation
        /// </summary>
        public string L3dPath
        {
            get { return l3dPath; }
            set 
            {
                // Strip every trailing backslash, because later code appends relative paths that
                // start with "\". For example, "C:\L3D\\" becomes "C:\L3D". A null value throws
                // here, before it is stored.
                while (value.EndsWith("\\"))
                    value = value.Remove(value.Length - 1); 
                l3dPath = value;
            }
        }

        /// <summary>
        /// vorher nachfragen
        /// </summary>
        public bool Ask
        {
            // When true, WorkerClass keeps the old text and lets its AcceptChanges callback
            // approve each rewrite.
            get { return ask; }
            set { ask = value; }
        }

        /// <summary>
        /// Backup bei Änderung
        /// </summary>
        public string BackUp
        {
            // WorkerClass copies each changed file here under its path relative to L3dPath,
            // creating subfolders as needed.
            get { return backup; }
            set { backup = value; }
        }

        /// <summary>
        /// Laden der Settings
        /// </summary>
        /// <returns></returns>
        public static Settings Load()
        {
            // Deserialize from File

            XmlSerializer ser = new XmlSerializer(typeof (Settings));
            // Starts null so the stream is closed only if it was opened.
            FileStream file = null;

            Settings settings = null;
            try
            {
                // The settings file is looked up in the folder of the executing assembly, the same
                // place Save writes it.
                string strExeFilePath = Assembly.GetExecutingAssembly().Location;
                string strWorkPath = Path.GetDirectoryName(strExeFilePath);
                file = new FileStream(Path.Combine(strWorkPath, "settings.xml"), FileMode.Open,FileAccess.Read);
                settings = (Settings)ser.Deserialize(file);
            }
            catch
            {
                // A missing file, unreadable XML or any other failure falls back to the
                // registry-based defaults.
                settings = new Settings(true);
            }

            if (file != null)
                file.Close();


            // The rebuilt list is the union of all patterns in autoExtList, each flagged true.
            settings.fileExtensions = new List<Pair<string, bool>>();
            foreach (var pair in settings.autoExtList)
            {
                foreach(string p in pair.second)
                {
                    Pair<string, bool> newP = new Pair<string, bool>(p, true);
                    // Contains uses Pair equality, so a pattern listed under several keys is added
                    // only once; "*.l3dstr" appears under five keys but ends up here once.
                    if( ! settings.FileExtensions.Contains(newP))
                        settings.fileExtensions.Add(newP);
                }
            }

            // Sorting gives the list a stable, alphabetical order regardless of the table's order.
            settings.fileExtensions.Sort(Comp);

            return settings;
        }

        /// <summary>
        /// Orders by pattern text only, using string.CompareTo, which is culture-sensitive; flags
        /// play no part.
        /// </summary>
        static int Comp(Pair<string,bool> p1, Pair<string,bool> p2)
        {
            return p1.first.CompareTo(p2.first);
        }

        /// <summary>
        /// Speichern
        /// </summary>
        public void Save()
        {
            // Only public read/write properties without XmlIgnore are written, so FileExtensions
            // is left out.
            XmlSerializer ser = new XmlSerializer(typeof(Settings));
            FileStream file = null;

            try
            {
                
                Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) +
                                     "\\selleZo\\l3dDateiOrg\\");
                string strExeFilePath = Assembly.GetExecutingAssembly().Location;
                string strWorkPath = Path.GetDirectoryName(strExeFilePath);
                // FileMode.Create overwrites an existing settings.xml; any exception propagates to
                // the caller after the finally block closes the stream.
                file = new FileStream(Path.Combine(strWorkPath, "settings.xml"), FileMode.Create, FileAccess.Write);
                ser.Serialize(file, this);
            }
            finally
            {
                if (file != null)
                    file.Close();
            }
            
        }
    }
}
