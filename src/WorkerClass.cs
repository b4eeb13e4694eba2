using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Linq;

namespace L3DDateiOrg
{
    /// <summary>
    /// Eigentliche Arbeiter klasse die alle Files durchgeht und die Auswandering ausführt
    /// </summary>
    public class WorkerClass
    {
        /// <summary>
        /// error is null on success and holds the exception when a file failed.
        /// </summary>
        public delegate void FileChangedDelegate(string fileName, Exception error);
        /// <summary>
        /// Returns true to accept a proposed change; it receives the text before and after.
        /// </summary>
        public delegate bool AcceptChanges(string fileName, string oldText, string newText);
        public delegate void ProgressChangedDelegate(int progress);
        /// <summary>
        /// Liste aller Files welche verschoben wurden
        /// In der Form:
        /// source,destination
        /// </summary>
        List<Pair<string, string>> lMoved;

        /// <summary>
        /// Name der files welche verschoben wurden
        /// </summary>
        List<string> lMovedShortName;

        /// <summary>
        /// Settings
        /// </summary>
        Settings settings;

        /// <summary>
        /// Arbeiter weiter arbeiten lässt, wenn false dann hört er auf
        /// </summary>
        bool bContinue;

        /// <summary>
        /// Called only when Ask is set; null means changes are accepted without a prompt.
        /// </summary>
        AcceptChanges ChangesDel;

        /// <summary>
        /// Neuer Event für Filekonflikte
        /// </summary>
        public event FileChangedDelegate FileChanged;
        /// <summary>
        /// Neuer Event für neuen Fortschritt
        /// </summary>
        public event ProgressChangedDelegate ProgressChanged;

        /// <summary>
        /// Dictionary mit den Abhängigkeiten
        /// </summary>
        Dictionary<string, IList<string>> dependencies;

        /// <summary>
        /// Erstellen
        /// </summary>
        /// <param name="list">Liste der verschoben files</param>
        /// <param name="settings">settings</param>
        public WorkerClass(List<Pair<string, string>> list, Settings settings, AcceptChanges changesDel)
        {
            lMoved = list;
            this.settings = settings;
            ChangesDel = changesDel;
            bContinue = true;
        }

        /// <summary>
        /// Beendet die arbeit einfach
        /// </summary>
        public void Abort()
        {
            // Only checked between steps; files that are already being processed still finish.
            bContinue = false;
        }

        /// <summary>
        /// Dry run. Because dependencies is not null, ReWriteFile only records referrers and
        /// nothing is written. Paths in lMoved are relative to L3dPath and start with "\".
        /// </summary>
        public Dictionary<string, IList<string>> FindDependencies()
        {
            // erstellen aller kürzeln files und überprüfen ob sie zulässig sind;
            lMovedShortName = new List<string>(lMoved.Count);

            for (int i = 0; i < lMoved.Count; i++)
                lMovedShortName.Add(lMoved[i].first.Substring(lMoved[i].first.LastIndexOf('\\') + 1));

            this.dependencies = new Dictionary<string, IList<string>>();

            int ProgressMax = 0;
            int actProgress = 0;
            foreach (Pair<string, bool> ext in settings.FileExtensions)
            {
                if (ext.second)
                    ProgressMax++;
            }
            foreach (Pair<string, bool> ext in settings.FileExtensions)
            {
                if (ext.second && bContinue)
                {
                    CheckFiles(new DirectoryInfo(settings.L3dPath), ext.first);
                    if (ProgressChanged != null)
                        ProgressChanged((int)((float)++actProgress / ProgressMax * 100));
                }
            }
            return this.dependencies;
        }

        /// <summary>
        /// Startet die Arbeit
        /// </summary>
        public void Start()
        {
            // null switches the workers into rewrite mode, as opposed to FindDependencies.
            dependencies = null;
            HashSet<Pair<string, string>> lMovedSet = new HashSet<Pair<string, string>>();
            bool autoExt = false;
            foreach (Pair<string, string> p in lMoved)
            {
                if (bContinue)
                {
                    // prüfen ob es ein Verzeichnis ist
                    string sDir = settings.L3dPath + p.second;
                    // A moved folder is expanded into one pair per contained file, with the old
                    // path rebuilt from the new one.
                    if (Directory.Exists(sDir))
                    {
                        autoExt = true;
                        try
                        {
                            // alle Files holen und einfügen
                            foreach (string file in Directory.EnumerateFiles(settings.L3dPath + p.second, "*.*", SearchOption.AllDirectories))
                            {
                                // noch nicht vorhandene files hinzufügen, falls die source gleich auskommentieren nicht hinzufügen
                                string first = file.Replace(Path.DirectorySeparatorChar, '\\').Replace(p.second, p.first).Substring(settings.L3dPath.Length);
                                string second = file.Replace(Path.DirectorySeparatorChar, '\\').Substring(settings.L3dPath.Length);
                                // ist die source vorhanden
                                bool isConnected = false;
                                // If a pair already ends where this file came from, its
                                // destination is moved forward so that chained moves collapse into
                                // one pair.
                                foreach (var pair in lMovedSet)
                                {
                                    if (pair.second == first)
                                    {
                                        // Pair hashes on first only, so second may change
                                        // inside the HashSet.
                                        pair.second = second;
                                        isConnected = true;
                                    }
                                }
                                // ist die source nicht vorhanden
                                if (!isConnected)
                                {
                                    lMovedSet.Add(new Pair<string, string>(first, second));
                                }
                            }
                            // Folder pairs are not added themselves; only their files are.
                            continue;
                        }
                        catch (Exception ex)
                        {
                            if (FileChanged != null)
                                FileChanged(p.first, ex);
                            continue;
                        }
                    }
                    lMovedSet.Add(p);
                }
            }
            lMoved = new List<Pair<string, string>>(lMovedSet);
            // Only folder moves narrow the searched types to those that matter.
            if (autoExt)
                settings.AutoExt(lMoved);
            
            // erstellen aller kürzeln files und überprüfen ob sie zulässig sind;
            lMovedShortName = new List<string>(lMoved.Count);

            for (int i = 0; i < lMoved.Count; i++)
                lMovedShortName.Add(lMoved[i].first.Substring(lMoved[i].first.LastIndexOf('\\') + 1));

            // gibt es überhaupt dateien zum bearbeiten
            if (lMovedShortName.Count == 0)
                return;

            // wenn backup gewünscht noch backup ordner erstellen
            if (settings.BackUp != null && settings.BackUp != "")
                Directory.CreateDirectory(settings.BackUp);

            // First fix relative references inside the moved files themselves, then scan all other
            // files.
            foreach (Pair<string, string> p in lMoved)
            {
                try
                {
                    if (bContinue)
                        CheckMovedFile(p.first, p.second);
                }
                catch (Exception e)
                {
                    if (FileChanged != null)
                        FileChanged(p.first, e);
                }
            }

            int ProgressMax = 0;
            int actProgress = 0;
            foreach( Pair<string, bool> ext in settings.FileExtensions)
            {
                if (ext.second)
                    ProgressMax++;
            }
            foreach (Pair<string, bool> ext in settings.FileExtensions)
            {
                if (ext.second && bContinue)
                {
                    CheckFiles(new DirectoryInfo(settings.L3dPath), ext.first);
                    if (ProgressChanged != null)
                        ProgressChanged((int)((float)++actProgress / ProgressMax * 100));
                }
            }

        }

        /// <summary>
        /// Überschreibt Referenzen in der verschobenen Datei
        /// </summary>
        /// <param name="fileName">Ursprungsdatei</param>
        /// <param name="movedTo">neue Datei</param>
        void CheckMovedFile(string fileName, string movedTo)
        {
            // Verzeichnisse sind gleich, also nichts zu tun
            if (Path.GetDirectoryName(fileName) == Path.GetDirectoryName(movedTo))
                return;

            Encoding encoding = null;
            FileInfo fInfo = new FileInfo(settings.L3dPath + movedTo);
            bool bFound = false;

            // Prüfen ob File geprüft werden soll
            foreach (Pair<string, bool> ext in settings.FileExtensions)
            {
                // The patterns start with "*", so Substring(1) gives ".ext" for comparison with
                // FileInfo.Extension.
                if (ext.first.Substring(1).Equals(fInfo.Extension, StringComparison.CurrentCultureIgnoreCase))
                {
                    bFound = true;
                    break;
                }
            }
            
            // File nicht zulässig
            if (!bFound)
                return;

            bFound = false;

            // Keep the detected encoding so the file is written back the same way.
            string sText = XmlAutoEncodingFile.ReadFile(fInfo, ref encoding);
            string sBefore = null;

            // Vorher die alte Datei Zwischenspeichern,
            // wenn Fragen gewünscht ist
            if (settings.Ask)
                sBefore = sText;

            // Verschiedene Properties prüfen
            foreach (Pair<string, bool> properties in settings.XmlProperties)
            {
                if (properties.second)
                {
                    int startIndex = -1;
                    int endIndex = 0;

                    do
                    {
                        // Search from the end of the previous value so that each attribute is
                        // visited once.
                        startIndex = sText.IndexOf(properties.first, endIndex);
                        // property gefunden
                        if (startIndex != -1)
                        {
                            startIndex += properties.first.Length;
                            // suchen wo property endet
                            endIndex = sText.IndexOf('\"', startIndex);

                            StringBuilder sRight = new StringBuilder(sText.Substring(0, startIndex));
                            // property
                            string sProperty = sText.Substring(startIndex, endIndex - startIndex);

                            // L3dpath zu normalpath machen
                            string sNew = L3dToNormFileName(sProperty, Path.GetDirectoryName(movedTo).Replace(Path.DirectorySeparatorChar, '\\'));

                            // alter Pfad
                            string sOld = L3dToNormFileName(sProperty, Path.GetDirectoryName(fileName).Replace(Path.DirectorySeparatorChar, '\\'));

                            // Property auf file beziehen
                            // korrektur falls Verzeichniss in Property beinhaltet
                            // ist, wird bei L3D so gehandhabt
                            // achtung Sonderfall
                            bool bOldExists = File.Exists(settings.L3dPath + sOld);
                            if (!bOldExists)
                            {
                                sNew = null;
                                foreach(var pathPair in lMoved)
                                {
                                    if (pathPair.first.Equals(sOld, StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        sNew = pathPair.second;
                                        break;
                                    }
                                }
                            }
                            if (sNew != null && sNew != sOld)
                            {
                                // zu ersetzendes file in das richtieg Format bringen; a file left in
                                // the old folder keeps being referred to there
                                string newPath = L3dRelativePathToFileRelativePath(bOldExists ? sOld : sNew, movedTo);
                                sRight.Append(newPath);
                                sRight.Append(sText.Substring(endIndex));
                                sText = sRight.ToString();
                                // Only a change in the text marks the file as changed.
                                if (newPath != sProperty)
                                    bFound = true;
                            }
                        }
                    } while (startIndex != -1);
                }
            }

            if (bFound)
            {
                // Writes without asking when Ask is off or no callback is set.
                if (!settings.Ask || ChangesDel == null || ChangesDel(fileName, sBefore, sText))
                {
                    // BackUp bei Wunsch
                    if (settings.BackUp != null && settings.BackUp != "")
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(settings.BackUp + "\\" + fInfo.FullName.Substring(settings.L3dPath.Length)));
                        File.Copy(fInfo.FullName, settings.BackUp + "\\" + fInfo.FullName.Substring(settings.L3dPath.Length), true);
                    }

                    File.WriteAllText(fInfo.FullName, sText, encoding);

                    if (FileChanged != null)
                        FileChanged(movedTo, null);
                }
            }
        }

        /// <summary>
        /// Wandelt den Dateinamen von L3DPfadsystem zu Dateipfadsystem
        /// </summary>
        /// <param name="fileName">Dateiname der das L3DPfadsystem benutzt</param>
        /// <param name="parentFile">Datei von der Filename ausgelesen wurde.</param>
        /// <returns></returns>
        string L3dRelativePathToFileRelativePath(string fileName, string parentFile)
        {
            // Gets the folder of parentFile; without a backslash, "\" is used.
            int index = parentFile.LastIndexOf('\\');

            string zug3dRootPath = "\\";

            if (index != -1)
                zug3dRootPath = parentFile.Substring(0, index);

            // Values inside the parent's folder become relative. For example, "\A\b.bmp" with
            // parent "\A\x.l3dobj" becomes "b.bmp"; "\AB\b.bmp" stays as it is.
            if (fileName.StartsWith(zug3dRootPath + "\\"))
                return fileName.Substring(zug3dRootPath.Length + 1);
            else
                return fileName;
        }

        /// <summary>
        /// Wandelt den Dateinamen von L3DPfadsystem zu Pfad
        /// </summary>
        /// <param name="l3dName">Dateiname der das L3DPfadsystem benutzt</param>
        /// <param name="filePath">Verzeichnis der Datei von der der Dateiname ausgelesen wurde.</param>
        /// <returns></returns>
        string L3dToNormFileName(string l3dName, string filePath)
        {
            // An empty value yields null, which the caller treats as "no change".
            if (l3dName == null || l3dName == "")
                return null;
            // A leading backslash means the path is relative to the root folder and is left as it
            // is.
            if (l3dName[0] == '\\')
                return l3dName;

            return filePath + "\\" + l3dName;
            
        }

        /// <summary>
        /// Geht alle Files durch welche verschoben wurden, auf Referenz
        /// </summary>
        /// <param name="dirInfo">Directory mit dem angefangen werden soll</param>
        /// <param name="searchPattern">Dateityp der abgesucht werden soll</param>
        void CheckFiles(DirectoryInfo dirInfo, string searchPattern)
        {
            var files = dirInfo.EnumerateFiles(searchPattern, SearchOption.AllDirectories);
            // Files are processed in parallel, so shared state here is only the locked
            // dependencies and the lists, which are only read.
            System.Threading.Tasks.Parallel.ForEach(files, f => DoWorkForFile(f));
        }

        /// <summary>
        /// Ändert Referenzen auf verschobene Dateien in Ursprungsdatei
        /// </summary>
        /// <param name="fInfo">Datei</param>
        void DoWorkForFile(FileInfo fInfo)
        {   
            try
            {
                Encoding encoding = null;
                string s = XmlAutoEncodingFile.ReadFile(fInfo, ref encoding);
                // Datei geändert
                if ( ReWriteFile(ref s, fInfo) &&  dependencies == null)
                {
                    // BackUp bei Wunsch
                    if (settings.BackUp != null && settings.BackUp != "")
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(settings.BackUp + "\\" + fInfo.FullName.Substring(settings.L3dPath.Length)));
                        File.Copy(fInfo.FullName, settings.BackUp + "\\" + fInfo.FullName.Substring(settings.L3dPath.Length), true);
                    }
                    File.WriteAllText(fInfo.FullName, s, encoding);
                    
                    if (FileChanged != null)
                        FileChanged(fInfo.FullName, null);
                }
            }
            catch (Exception e)
            {
                if (FileChanged != null)
                    FileChanged(fInfo.FullName, e);
            }
        }

        /// <summary>
        /// Ersetzt einen eintrag in einem String
        /// </summary>
        /// <param name="sText">Text in dem ersetzt wird</param>
        /// <param name="shortFileName">Nach diesem string wird gesucht (meistens der Dateiname ohne Pfad)</param>
        /// <param name="startIndex">wird gefüllt, dieser Index zeigt den Start des Tokens in sText</param>
        /// <param name="indexShort">index des shortfilename im sText</param>
        /// <param name="endIndex">index des ende des Tokens in sText</param>
        string GetValue(string sText, string shortFileName, ref int startIndex, ref int indexShort, ref int endIndex)
        {
            // Found only at an index above 0, so a match at the very start is ignored.
            indexShort = sText.IndexOf(shortFileName, endIndex);
            if (indexShort > 0) // gab shorfilename
            { 
                // anfang des Files wird gesucht
                int i = indexShort;
                // Walk back to the opening quote; if there is none, startIndex keeps its value
                // from an earlier call.
                while ((--i) > 0)
                {
                    if (sText[i] == '\"')
                    {	// filename gefunden
                        startIndex = i+1;
                        break;
                    }
                }	
                // nun den ende suchen
                i = indexShort;
                // Stops at the closing quote. Text without one runs past the end and throws
                // IndexOutOfRange, which DoWorkForFile reports.
                while (sText[++i] != 0)
                {
                    if (sText[i] == '\"')
                    {	// filename gefunden
                        endIndex = i;
                        break;
                    }
                }
                return sText.Substring(startIndex, endIndex - startIndex);
            }
            return null;
        }

        /// <summary>
        /// Überprüft sText ob die Datei die Datei ersetzt werden muss
        /// </summary>
        /// <param name="sText">Zu überprüfender text</param>
        /// <param name="fInfo">dazugehörige Datei</param>
        /// <returns></returns>
        bool ReWriteFile(ref string sText, FileInfo fInfo )
        {
            string oldSText = null;
            // Text before the changes, for the confirmation callback.
            if (settings.Ask)
                oldSText = sText;
            // Veränderung vorgenommen
            bool bFound = false;
            // Folder of the file in the program's notation, for the comparisons below.
            string directoryName = fInfo.DirectoryName.Replace(Path.DirectorySeparatorChar, '\\');

            // Geh alle verschiebungen durch
            for (int i = 0; i < lMovedShortName.Count; i++)
            {
                int indexShortFile = -1;
                int startIndex = 0;
                int endIndex = 0;
                // Benutzung von Shortfilenamen
                // solange bis das File nicht mehr im Text gefunden wird
                do
                {
                    // von der shortfilename aus wird nun nach beiden "" gesucht
                    string path = GetValue(sText, lMovedShortName[i], ref startIndex, ref indexShortFile, ref endIndex);

                    if (path != null)	// standart filename ohne Verzeichnis gefunden
                    {
                        StringBuilder sRight = new StringBuilder();
                        // Änderung
                        if (path[0] == '\\' && path == lMoved[i].first)
                        {
                            if (dependencies == null)
                            {
                                sRight.Append(sText.Substring(0, startIndex));
                                sRight.Append(PathToRelativePath(lMoved[i].second, fInfo.FullName));
                                sRight.Append(sText.Substring(endIndex));
                                bFound = true;
                                sText = sRight.ToString();
                            }
                            else
                            {
                                AddToDependencies(lMoved[i].first, fInfo.FullName);
                            }
                        }
                        else if (path.Contains("\\"))
                        {
                            string sLWay = "";
                            // wenn Pfad mit \ beginnt relativ zu Zug3D sonst relativ zu aktueller Datei
                            if (path[0] == '\\')
                                sLWay = path;
                            else
                                sLWay = (directoryName + "\\" + path).Substring(settings.L3dPath.Length);
                            if (sLWay == lMoved[i].first)
                            {
                                if (dependencies == null)
                                {
                                    sRight.Append(sText.Substring(0, startIndex));
                                    sRight.Append(PathToRelativePath(lMoved[i].second, fInfo.FullName));
                                    sRight.Append(sText.Substring(endIndex));
                                    bFound = true;
                                    sText = sRight.ToString();
                                }
                                else
                                {
                                    AddToDependencies(lMoved[i].first, fInfo.FullName);
                                }
                            }
                        }
                        else // ShortFileName, gehört in gleichem Verzeichnis zu einem Objekt!
                        {
                            // A bare name refers to a file in the same folder as the referring
                            // file.
                            string fileName = directoryName.Substring(settings.L3dPath.Length) + "\\" + path;
                            if (fileName == lMoved[i].first)
                            {
                                if (dependencies == null)
                                {
                                    sRight.Append(sText.Substring(0, startIndex));
                                    sRight.Append(PathToRelativePath(lMoved[i].second, fInfo.FullName));
                                    sRight.Append(sText.Substring(endIndex));
                                    bFound = true;
                                    sText = sRight.ToString();
                                }
                                else
                                {
                                    AddToDependencies(lMoved[i].first, fInfo.FullName);
                                }
                            }
                        }
                    }
                } while (indexShortFile != -1);
            }
            if (settings.Ask)
            {
                if (bFound && ChangesDel != null && dependencies == null)
                {
                    // A rejection drops every change to this file.
                    return ChangesDel(fInfo.FullName, oldSText, sText);
                }
                return bFound;
            }
            else
            {
                return bFound;
            }
        }

        void AddToDependencies(string key, string value)
        {
            // Called from parallel workers, so dictionary updates must be serialized.
            lock (dependencies)
            {
                if (dependencies.ContainsKey(key))
                {
                    dependencies[key].Add(value);
                }
                else
                {
                    dependencies.Add(key, new List<string>());
                    dependencies[key].Add(value);
                }
            }
        }

        /// <summary>
        /// Wandelt Ursprungspath des Files in einen relativen Dateipfad um
        /// </summary>
        /// <param name="path">Ursprungspfad des Files in LOKSIM Pfadnotation</param>
        /// <param name="filePath">Pfade der beinhaltenden Datei in Datetsystemnotation</param>
        /// <returns></returns>
        string PathToRelativePath(string path,string filePath)
        {
            filePath = filePath.Replace(Path.DirectorySeparatorChar, '\\');
            // sDir keeps its trailing backslash, so it is directly comparable with sOldDir.
            string sDir = path.Substring(0, path.LastIndexOf('\\') + 1); // für letzten backslash +1
            // Folder of the containing file relative to L3dPath, with a trailing backslash. For
            // example, "C:\L3D\A\x.l3dobj" gives "\A\".
            string sOldDir = filePath.Substring(settings.L3dPath.Length, filePath.LastIndexOf('\\') - settings.L3dPath.Length + 1);
            // gleicher Ordner?
            if (sDir == sOldDir)
                return path.Substring(path.LastIndexOf('\\') + 1);
            // File ist im Unterordner des Filepfads
            if (sDir.StartsWith(sOldDir))
            {
                // Cuts past the parent folder prefix. For example, "\A\sub\t.bmp" in "\A\" gives
                // "sub\t.bmp".
                return path.Substring(sOldDir.Length);
            }

            return path;
        }
    }
}
