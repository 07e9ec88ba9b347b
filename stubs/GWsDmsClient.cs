// Stand-in for the document server's client: the server is a repository folder of this machine.
// Its subfolders are the server's folders (written with backslashes, a leading one optional), its
// files the documents, and the documents' metadata is kept in one XML file in that folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Telvovio.WsDms.Client
{
    public class GWsDmsClient
    {
        private const string MetadataFileName = "metadata.xml";

        private readonly string msRepository;

        public string ConnectedUser { get; }

        public string ServerURL { get; }

        public GWsDmsClient(string repository, string serverurl, string user)
        {
            msRepository = Path.GetFullPath(repository).TrimEnd(Path.DirectorySeparatorChar);
            ServerURL = serverurl;
            ConnectedUser = user;
        }

        public bool Connected
        {
            get { return Directory.Exists(msRepository); }
        }

        private string StorePath
        {
            get { return Path.Combine(msRepository, MetadataFileName); }
        }

        /// <summary>
        /// The publishing address; a file's ticket appended to it gives the file's download address.
        /// </summary>
        public string GetPublisherAdr()
        {
            return ServerURL.TrimEnd('/') + "/publish/?ticket=";
        }

        public bool GetMetadata(string folder, string file, ref string name, ref string category,
            ref string title, ref string dmstitle, ref string sharedfor,
            ref DateTime created, ref DateTime modified, ref string cripted,
            ref string publishingticket, ref DateTime publishingto, ref Dictionary<string, string> custom)
        {
            XElement xeFile = ReadEntry(LoadStore(), folder, file);
            if (xeFile == null)
            {
                return false;
            }
            name = (string)xeFile.Element("name");
            category = (string)xeFile.Element("category");
            title = (string)xeFile.Element("title");
            dmstitle = (string)xeFile.Element("dmstitle");
            sharedfor = (string)xeFile.Element("sharedfor");
            created = ReadDate(xeFile, "created");
            modified = ReadDate(xeFile, "modified");
            cripted = (string)xeFile.Element("cripted");
            publishingticket = (string)xeFile.Element("publishingticket");
            publishingto = ReadDate(xeFile, "publishingto");
            custom = xeFile.Elements("custom").ToDictionary(xe => (string)xe.Attribute("key"), xe => xe.Value);
            return true;
        }

        public bool SetMetadata(string folder, string file, string name, string category,
            string title, string dmstitle, string sharedfor,
            DateTime created, DateTime modified, string cripted,
            string publishingticket, DateTime publishingto, Dictionary<string, string> custom)
        {
            XDocument xdStore = LoadStore();
            if (ReadEntry(xdStore, folder, file) == null)
            {
                return false;
            }
            xdStore.Root.Elements("file").Where(xe => IsEntry(xe, folder, file)).Remove();
            xdStore.Root.Add(MakeEntry(folder, file, name, category, title, dmstitle, sharedfor,
                created, modified, cripted, publishingticket, publishingto, custom));
            xdStore.Save(StorePath);
            return true;
        }

        /// <summary>
        /// Every file under the folder ("" is the whole repository) whose metadata meets all the
        /// conditions, sorted by folder, then file; folders and files are returned by the same index.
        /// </summary>
        public void FilesFindByMeta(string folder, string[] conditions, ref string[] files, ref string[] folders, ref string subfolder)
        {
            List<Tuple<string, string>> lFound = new List<Tuple<string, string>>();
            string sRoot = DiskFolder(folder);
            if (Directory.Exists(sRoot))
            {
                XDocument xdStore = LoadStore();
                foreach (string sPath in Directory.GetFiles(sRoot, "*", SearchOption.AllDirectories))
                {
                    if (sPath == StorePath)
                    {
                        continue;
                    }
                    string sFolder = Path.GetDirectoryName(sPath).Substring(msRepository.Length).Replace(Path.DirectorySeparatorChar, '\\').Trim('\\');
                    string sFile = Path.GetFileName(sPath);
                    XElement xeFile = ReadEntry(xdStore, sFolder, sFile);
                    if (conditions.All(sCondition => Meets(xeFile, sCondition)))
                    {
                        lFound.Add(Tuple.Create(sFolder, sFile));
                    }
                }
            }
            lFound = lFound.OrderBy(t => t.Item1, StringComparer.Ordinal).ThenBy(t => t.Item2, StringComparer.Ordinal).ToList();
            folders = lFound.Select(t => t.Item1).ToArray();
            files = lFound.Select(t => t.Item2).ToArray();
        }

        /// <summary>
        /// "field @ISNOTEMPTY", or "field @ISEARLIER=date": the given date, written in the current
        /// culture, is earlier than the field's date.
        /// </summary>
        private static bool Meets(XElement xeFile, string condition)
        {
            int iAt = condition.IndexOf('@');
            string sField = condition.Substring(0, iAt).Trim();
            string sTest = condition.Substring(iAt + 1);
            string sValue = (string)xeFile.Element(sField)
                ?? xeFile.Elements("custom").Where(xe => (string)xe.Attribute("key") == sField).Select(xe => xe.Value).FirstOrDefault()
                ?? "";
            if (sTest == "ISNOTEMPTY")
            {
                return sValue.Trim().Length > 0;
            }
            if (sTest.StartsWith("ISEARLIER="))
            {
                return sValue.Length > 0 && DateTime.Parse(sTest.Substring("ISEARLIER=".Length)) < ParseDate(sValue);
            }
            throw new NotSupportedException("Neznámá podmínka: " + condition);
        }

        private XDocument LoadStore()
        {
            return File.Exists(StorePath) ? XDocument.Load(StorePath) : new XDocument(new XElement("metadata"));
        }

        private string DiskFolder(string folder)
        {
            return Path.Combine(msRepository, (folder ?? "").Trim('\\').Replace('\\', Path.DirectorySeparatorChar));
        }

        /// <summary>
        /// The saved metadata of a file; a file with none saved reads its name and file times from
        /// disk. Null for a missing file or when not connected.
        /// </summary>
        private XElement ReadEntry(XDocument xdStore, string folder, string file)
        {
            string sPath = Path.Combine(DiskFolder(folder), file);
            if (!Connected || !File.Exists(sPath))
            {
                return null;
            }
            return xdStore.Root.Elements("file").FirstOrDefault(xe => IsEntry(xe, folder, file))
                ?? MakeEntry(folder, file, file, "", "", "", "", File.GetCreationTime(sPath), File.GetLastWriteTime(sPath), "", "", DateTime.MinValue, null);
        }

        private static bool IsEntry(XElement xeFile, string folder, string file)
        {
            return (string)xeFile.Attribute("folder") == (folder ?? "").Trim('\\') && (string)xeFile.Attribute("file") == file;
        }

        private static XElement MakeEntry(string folder, string file, string name, string category,
            string title, string dmstitle, string sharedfor,
            DateTime created, DateTime modified, string cripted,
            string publishingticket, DateTime publishingto, Dictionary<string, string> custom)
        {
            return new XElement("file",
                new XAttribute("folder", (folder ?? "").Trim('\\')),
                new XAttribute("file", file),
                new XElement("name", name ?? ""),
                new XElement("category", category ?? ""),
                new XElement("title", title ?? ""),
                new XElement("dmstitle", dmstitle ?? ""),
                new XElement("sharedfor", sharedfor ?? ""),
                new XElement("created", WriteDate(created)),
                new XElement("modified", WriteDate(modified)),
                new XElement("cripted", cripted ?? ""),
                new XElement("publishingticket", publishingticket ?? ""),
                new XElement("publishingto", WriteDate(publishingto)),
                (custom ?? new Dictionary<string, string>()).Select(kv => new XElement("custom", new XAttribute("key", kv.Key), kv.Value)));
        }

        private static string WriteDate(DateTime date)
        {
            return date == DateTime.MinValue ? "" : date.ToString("o", CultureInfo.InvariantCulture);
        }

        private static DateTime ReadDate(XElement xeFile, string field)
        {
            return ParseDate((string)xeFile.Element(field));
        }

        private static DateTime ParseDate(string value)
        {
            return string.IsNullOrEmpty(value) ? DateTime.MinValue : DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
        }
    }
}
