using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace L3DDateiOrg.Tests
{
    public class WorkerClassTests : LoksimTree
    {
        static readonly Encoding latin1 = Encoding.GetEncoding("ISO-8859-1");
        const string strecke = "<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?>\r\n<Strecke Name=\"Bahnhof \u00e4\"><Obj File=\"\\Objekte\\Alt\\haus.l3dobj\"/></Strecke>";
        const string gruppe = "<Gruppe><Obj File=\"Alt\\haus.l3dobj\"/></Gruppe>";
        const string nachbar = "<Gruppe><Obj File=\"haus.l3dobj\"/></Gruppe>";
        const string objekt = "<Obj TextureFile=\"haus.bmp\" Texture=\"dach.bmp\"/>";
        /// <summary>
        /// UTF-8 byte order mark.
        /// </summary>
        static readonly byte[] bom = { 0xEF, 0xBB, 0xBF };

        /// <summary>
        /// haus.l3dobj moved from Objekte\Alt to Objekte\Neu, its texture to Objekte\Neuland, its
        /// other texture stays; a .l3dstr refers to it root-relative, a .l3dgrp (UTF-8 with mark)
        /// relative, one beside its old place by its bare name.
        /// </summary>
        public WorkerClassTests()
        {
            // The files already lie at their new places; the worker only rewrites references to
            // them.
            Write(@"Strecken\s.l3dstr", latin1.GetBytes(strecke));
            Write(@"Objekte\g.l3dgrp", bom.Concat(Encoding.UTF8.GetBytes(gruppe)).ToArray());
            Write(@"Objekte\Alt\nachbar.l3dgrp", Encoding.UTF8.GetBytes(nachbar));
            Write(@"Objekte\Neu\haus.l3dobj", Encoding.UTF8.GetBytes(objekt));
            Write(@"Objekte\Neuland\haus.bmp", new byte[] { 1 });
            Write(@"Objekte\Alt\dach.bmp", new byte[] { 1 });
        }

        Settings Settings(bool ask)
        {
            Settings settings = new Settings(true);
            settings.L3dPath = Root;
            settings.BackUp = Root + "bak";
            settings.Ask = ask;
            return settings;
        }

        static List<Pair<string, string>> Moves()
        {
            return new List<Pair<string, string>> {
                new Pair<string, string>(@"\Objekte\Alt\haus.l3dobj", @"\Objekte\Neu\haus.l3dobj"),
                new Pair<string, string>(@"\Objekte\Alt\haus.bmp", @"\Objekte\Neuland\haus.bmp") };
        }

        [Fact]
        public void StartRewritesReferencesInTheirOwnEncodingAndBacksUpTheOriginals()
        {
            byte[] strBefore = File.ReadAllBytes(this[@"Strecken\s.l3dstr"]);
            byte[] grpBefore = File.ReadAllBytes(this[@"Objekte\g.l3dgrp"]);

            // With Ask false the null callback is never invoked.
            new WorkerClass(Moves(), Settings(false), null).Start();

            Assert.Equal(latin1.GetBytes(strecke.Replace(@"\Alt\", @"\Neu\")), File.ReadAllBytes(this[@"Strecken\s.l3dstr"]));
            Assert.Equal(bom.Concat(Encoding.UTF8.GetBytes(gruppe.Replace(@"Alt\", @"Neu\"))), File.ReadAllBytes(this[@"Objekte\g.l3dgrp"]));
            // A bare name in a file beside the old place is replaced by the root-relative new
            // path.
            Assert.Equal(nachbar.Replace("haus", @"\Objekte\Neu\haus"), File.ReadAllText(this[@"Objekte\Alt\nachbar.l3dgrp"]));
            // The moved object's own relative references follow its moved texture and keep the one
            // left in its old folder.
            Assert.Equal(objekt.Replace("haus.bmp", @"\Objekte\Neuland\haus.bmp").Replace("dach.bmp", @"\Objekte\Alt\dach.bmp"), File.ReadAllText(this[@"Objekte\Neu\haus.l3dobj"]));
            // Backups keep the file's path relative to Root, under the BackUp folder.
            Assert.Equal(strBefore, File.ReadAllBytes(Path.Combine(Root + "bak", "Strecken", "s.l3dstr")));
            Assert.Equal(grpBefore, File.ReadAllBytes(Path.Combine(Root + "bak", "Objekte", "g.l3dgrp")));
        }

        [Fact]
        public void StartRewritesReferencesToTheFilesOfAMovedFolder()
        {
            // Overwrites the fixture's g.l3dgrp with a version without the mark.
            Write(@"Objekte\g.l3dgrp", Encoding.UTF8.GetBytes(gruppe));

            // One pair of folders stands for every file below them.
            new WorkerClass(new List<Pair<string, string>> { new Pair<string, string>(@"\Objekte\Alt", @"\Objekte\Neu") }, Settings(false), null).Start();

            // Written back without a mark, as it was read.
            Assert.Equal(Encoding.UTF8.GetBytes(gruppe.Replace(@"Alt\", @"Neu\")), File.ReadAllBytes(this[@"Objekte\g.l3dgrp"]));
        }

        [Fact]
        public void RefusedChangesLeaveTheFilesAsTheyAre()
        {
            var asked = new List<string>();

            new WorkerClass(Moves(), Settings(true), (file, before, after) =>
            {
                // The callback can come from several worker threads at once.
                lock (asked)
                    asked.Add(Path.GetFileName(file) + (before == after ? " unchanged" : ""));
                return false;
            }).Start();

            // Each file with a real change is asked exactly once; no entry carries " unchanged".
            Assert.Equal(new[] { "g.l3dgrp", "haus.l3dobj", "nachbar.l3dgrp", "s.l3dstr" }, asked.OrderBy(s => s));
            Assert.Equal(latin1.GetBytes(strecke), File.ReadAllBytes(this[@"Strecken\s.l3dstr"]));
            Assert.Equal(objekt, File.ReadAllText(this[@"Objekte\Neu\haus.l3dobj"]));
        }

        [Fact]
        public void FindDependenciesNamesTheReferrersAndWritesNothing()
        {
            // No target: only the source matters when searching for referrers.
            var files = new List<Pair<string, string>> { new Pair<string, string>(@"\Objekte\Alt\haus.l3dobj", null) };

            var result = new WorkerClass(files, Settings(false), null).FindDependencies();

            Assert.Equal(new[] { "g.l3dgrp", "nachbar.l3dgrp", "s.l3dstr" }, result[@"\Objekte\Alt\haus.l3dobj"].Select(Path.GetFileName).OrderBy(s => s));
            Assert.Equal(latin1.GetBytes(strecke), File.ReadAllBytes(this[@"Strecken\s.l3dstr"]));
            // A dependency search makes no backup folder.
            Assert.False(Directory.Exists(Root + "bak"));
        }
    }
}
