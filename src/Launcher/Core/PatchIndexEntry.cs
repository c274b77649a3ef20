/*
 * Holds the source and target versions of one patch step and converts them to and from SimpleJSON
 * nodes. ToJsonObject writes the ToString text of each Version under the keys From and To.
 * FromJsonObject reads those same keys back into new Version instances. Each ToJsonString method
 * builds a node with one of the object methods and writes it into a StringBuilder. The numbered
 * variants repeat the same pattern with other fixed keys and other indentation settings, and every
 * method touches only From and To, so calls can come in any order once both fields are set.
 */
using System;
using System.Text;
using Version = Launcher.Core.Versioning.Version;

namespace Launcher.Core
{
    /// <summary>
    /// This represents a single row in the <see cref="LauncherUpdater.Container.PatchDictionary"/> used by this application.
    /// It contains information about how to patch the whole application from <see cref="From"/> to <see cref="To"/>.
    /// </summary>
    [Serializable]
    public class PatchIndexEntry : IJsonSerializable
    {
        /// <summary>
        /// This is the <see cref="Version"/> that needs to be already present in the local files.
        /// </summary>
        public Version From;

        /// <summary>
        /// This is the resulting <see cref="Version"/> after the patching process has been completed.
        /// </summary>
        public Version To;

        /// <summary>
        /// Builds its node with ToJsonObject19 and writes it in Compact mode. SimpleJSON applies
        /// the two indent arguments only in Indent mode, so the 8 and 6 here leave the result on
        /// one line with no added spaces.
        /// </summary>
        public string ToJsonString1()
        {
            JSONNode node = ToJsonObject19();
            StringBuilder builder = new StringBuilder();
            node.WriteToStringBuilder(builder, 8, 6, JSONTextMode.Compact);
            return builder.ToString();
        }

        /// <summary>
        /// Serializes ToJsonObject14 compactly. That object stores From under the key From but To
        /// under another key, so FromJsonObject given this text would replace From and leave To
        /// unchanged.
        /// </summary>
        public string ToJsonString2()
        {
            JSONNode node = ToJsonObject14();
            StringBuilder builder = new StringBuilder();
            node.WriteToStringBuilder(builder, 5, 0, JSONTextMode.Compact);
            return builder.ToString();
        }

        /// <summary>
        /// Writes ToJsonObject13 in Indent mode. SimpleJSON puts each member on its own line,
        /// indented by the start indent plus the increment, here 5 + 5 = 10 spaces, and puts the
        /// closing brace at 5 spaces.
        /// </summary>
        public string ToJsonString3()
        {
            JSONNode node = ToJsonObject13();
            StringBuilder builder = new StringBuilder();
            node.WriteToStringBuilder(builder, 5, 5, JSONTextMode.Indent);
            return builder.ToString();
        }

        /// <summary>
        /// Produces one-line output from ToJsonObject18. ToJsonString7 and ToJsonString10 also
        /// serialize that object in Compact mode, so all three return identical text despite their
        /// different indent numbers.
        /// </summary>
        public string ToJsonString4()
        {
            JSONNode node = ToJsonObject18();
            StringBuilder builder = new StringBuilder();
            node.WriteToStringBuilder(builder, 3, 8, JSONTextMode.Compact);
            return builder.ToString();
        }

        /// <summary>
        /// Wraps the ToString text of each Version in a JSONString under a fixed key. The second
        /// key contains line breaks, which SimpleJSON escapes when the node is written, so the
        /// output stays a single valid JSON key string.
        /// </summary>
        public JSONNode ToJsonObject1()
        {
            JSONObject node = new JSONObject();
            node.Add("ValidateLocalFiles", new JSONString(From.ToString()));
            node.Add("Cannot connect to servers...\n\nThe most likely reason for this is an\nAnti-Virus Scanner or Firewall running on your computer\nthat is blocking access to GalsaRix Virtual's servers.\n\nPlease add GalsaRix Virtual as a trusted application, and try again.", new JSONString(To.ToString()));
            return node;
        }

        /// <summary>
        /// Each field is replaced only when its own HasKey test passes, so a node lacking both
        /// tested keys leaves the entry exactly as it was.
        /// </summary>
        public void FromJsonObject1(JSONNode node)
        {
            if (node.HasKey(" - Vendor: "))
            {
                // The value is read under a different key from the one just tested. On a
                // JSONObject, SimpleJSON's string indexer does not throw for a missing key but
                // returns a placeholder node, so this line still runs and passes that node's Value
                // text to the Version constructor.
                From = new Version(node["An error occurred while downloading the required application files. This can happen if a file failed to download correctly.\n\nPlease try again, or reinstall the application if the problem persists."].Value);
            }
            if (node.HasKey("UpdateFailed"))
            {
                To = new Version(node[" have been replaced."].Value);
            }
        }

        /// <summary>
        /// Follows the same test-then-read pattern as FromJsonObject1 with another set of keys.
        /// From and To are assigned independently, so either, both or neither may change.
        /// </summary>
        public void FromJsonObject2(JSONNode node)
        {
            if (node.HasKey("MB\n"))
            {
                From = new Version(node["D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Launcher.cs"].Value);
            }
            if (node.HasKey("===> ["))
            {
                To = new Version(node["Size"].Value);
            }
        }

        /// <summary>
        /// Builds a two-member object like ToJsonObject but under other fixed keys, so text made
        /// from it is not matched by FromJsonObject, which looks only for From and To.
        /// </summary>
        public JSONNode ToJsonObject2()
        {
            JSONObject node = new JSONObject();
            node.Add("[{0}] [{1}] [{2}::{3}@{4}] {5}", new JSONString(From.ToString()));
            node.Add("D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\IO\\Advanced\\SmartDownloader.cs", new JSONString(To.ToString()));
            return node;
        }

        /// <summary>
        /// Has the same shape as ToJsonObject1 and differs only in its key strings: the first value
        /// always holds From's text and the second holds To's.
        /// </summary>
        public JSONNode ToJsonObject3()
        {
            JSONObject node = new JSONObject();
            node.Add("The URL parameter for this WebRequest is empty!", new JSONString(From.ToString()));
            node.Add("==============================================================\n\n", new JSONString(To.ToString()));
            return node;
        }

        /// <summary>
        /// Neither key here is From or To, so the object that ToJsonString13 writes carries both
        /// versions under names FromJsonObject does not test.
        /// </summary>
        public JSONNode ToJsonObject4()
        {
            JSONObject node = new JSONObject();
            node.Add("ArchiveName", new JSONString(From.ToString()));
            node.Add("Launcher", new JSONString(To.ToString()));
            return node;
        }

        /// <summary>
        /// Uses Indent mode with 4 and 3, so the members of ToJsonObject31 start 7 spaces in and
        /// the closing brace starts 4 spaces in.
        /// </summary>
        public string ToJsonString5()
        {
            JSONNode node = ToJsonObject31();
            StringBuilder builder = new StringBuilder();
            node.WriteToStringBuilder(builder, 4, 3, JSONTextMode.Indent);
            return builder.ToString();
        }

        /// <summary>
        /// Keys differ from the canonical pair. A key spelled like a JSON literal is still an
        /// ordinary string key and is written inside quotes.
        /// </summary>
        public JSONNode ToJsonObject5()
        {
            JSONObject node = new JSONObject();
            node.Add("GalsaRix Virtual main application", new JSONString(From.ToString()));
            node.Add("null", new JSONString(To.ToString()));
            return node;
        }

        /// <summary>
        /// Another fixed-key variant. The first key contains backslashes, which SimpleJSON doubles
        /// on output so they come back unchanged after a later parse.
        /// </summary>
        public JSONNode ToJsonObject6()
        {
            JSONObject node = new JSONObject();
            node.Add("D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Launcher.cs", new JSONString(From.ToString()));
            node.Add("IconFile=", new JSONString(To.ToString()));
            return node;
        }

        /// <summary>
        /// Serializes ToJsonObject30 in Indent mode with 3 and 3, so members sit 3 + 3 = 6 spaces
        /// in and the brace 3 in. ToJsonString16 uses 5 and 1, which gives the same 6 spaces for
        /// members but 5 for the brace.
        /// </summary>
        public string ToJsonString6()
        {
            JSONNode node = ToJsonObject30();
            StringBuilder builder = new StringBuilder();
            node.WriteToStringBuilder(builder, 3, 3, JSONTextMode.Indent);
            return builder.ToString();
        }

        /// <summary>
        /// Uses the same object and mode as ToJsonString4, so the 3 and 7 here have no effect on
        /// the text.
        /// </summary>
        public string ToJsonString7()
        {
            JSONNode node = ToJsonObject18();
            StringBuilder builder = new StringBuilder();
            node.WriteToStringBuilder(builder, 3, 7, JSONTextMode.Compact);
            return builder.ToString();
        }

        /// <summary>
        /// Tests one key and reads another for each field. The To assignment does not depend on the
        /// From test, so a node may update To alone.
        /// </summary>
        public void FromJsonObject3(JSONNode node)
        {
            if (node.HasKey("D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\UpdatingContext.cs"))
            {
                From = new Version(node["D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\LauncherBase.cs"].Value);
            }
            if (node.HasKey("===================== START DEBUG REPORT =====================\n"))
            {
                To = new Version(node["Download"].Value);
            }
        }

        /// <summary>
        /// From is taken from a Size member when an Operation member exists. The text is passed
        /// unchanged to the Version constructor, which decides how it is interpreted.
        /// </summary>
        public void FromJsonObject4(JSONNode node)
        {
            if (node.HasKey("Operation"))
            {
                From = new Version(node["Size"].Value);
            }
            if (node.HasKey("Verification of the patched file failed. The SHA1 hash of the patch result file, and the file that was used as input for the delta, do not match. This can happen if the basis file changed since the signatures were calculated."))
            {
                To = new Version(node["] process COMPLETED! <==="].Value);
            }
        }

        /// <summary>
        /// Assignments happen From first and then To, but since they touch separate fields the
        /// order has no effect on the result.
        /// </summary>
        public void FromJsonObject5(JSONNode node)
        {
            if (node.HasKey("JSON Parse: Quotation marks seems to be messed up."))
            {
                From = new Version(node["BravoZo"].Value);
            }
            if (node.HasKey("The response stream for "))
            {
                To = new Version(node["Update"].Value);
            }
        }

        /// <summary>
        /// Puts From's text under the first key and To's text under the second. The method has no
        /// side effects, so it may be called any number of times.
        /// </summary>
        public JSONNode ToJsonObject7()
        {
            JSONObject node = new JSONObject();
            node.Add("The response stream for ", new JSONString(From.ToString()));
            node.Add("Download", new JSONString(To.ToString()));
            return node;
        }

        /// <summary>
        /// Replaces From and To under separate HasKey tests. If the Version constructor throws
        /// while building To, the From already assigned earlier in this call stays set.
        /// </summary>
        public void FromJsonObject6(JSONNode node)
        {
            if (node.HasKey("]): "))
            {
                From = new Version(node[" have been replaced."].Value);
            }
            if (node.HasKey("BravoZo"))
            {
                To = new Version(node["DBG"].Value);
            }
        }

        public JSONNode ToJsonObject8()
        {
            JSONObject node = new JSONObject();
            node.Add("&version=", new JSONString(From.ToString()));
            node.Add("D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\PatcherUpdater.cs", new JSONString(To.ToString()));
            return node;
        }

        /// <summary>
        /// ToJsonString8, 21 and 22 all write ToJsonObject24 in Compact mode, so they return
        /// identical strings. ToJsonObject24 keeps From under the From key but uses another key for
        /// To.
        /// </summary>
        public string ToJsonString8()
        {
            JSONNode node = ToJsonObject24();
            StringBuilder builder = new StringBuilder();
            node.WriteToStringBuilder(builder, 3, 0, JSONTextMode.Compact);
            return builder.ToString();
        }

        /// <summary>
        /// Serializes the canonical ToJsonObject in Indent mode. With 3 and 4, each member line
        /// begins 7 spaces in and the closing brace 3 spaces in, and a SimpleJSON parse treats that
        /// as ordinary whitespace.
        /// </summary>
        public string ToJsonString9()
        {
            JSONNode node = ToJsonObject();
            StringBuilder builder = new StringBuilder();
            node.WriteToStringBuilder(builder, 3, 4, JSONTextMode.Indent);
            return builder.ToString();
        }

        /// <summary>
        /// Compact mode again, so the 6 and 3 have no effect and the text equals ToJsonString4's
        /// output.
        /// </summary>
        public string ToJsonString10()
        {
            JSONNode node = ToJsonObject18();
            StringBuilder builder = new StringBuilder();
            node.WriteToStringBuilder(builder, 6, 3, JSONTextMode.Compact);
            return builder.ToString();
        }

        /// <summary>
        /// Same two-member shape. ToJsonString19 is the method that serializes this object.
        /// </summary>
        public JSONNode ToJsonObject9()
        {
            JSONObject node = new JSONObject();
            node.Add("", new JSONString(From.ToString()));
            node.Add("Update context completed initialization.", new JSONString(To.ToString()));
            return node;
        }

        /// <summary>
        /// Compact write of ToJsonObject32 with start indent 0 and increment 4, neither of which
        /// matters outside Indent mode.
        /// </summary>
        public string ToJsonString11()
        {
            JSONNode node = ToJsonObject32();
            StringBuilder builder = new StringBuilder();
            node.WriteToStringBuilder(builder, 0, 4, JSONTextMode.Compact);
            return builder.ToString();
        }

        /// <summary>
        /// Stores From under an Operation key. FromJsonObject4 tests for that key before assigning
        /// From, but it reads the value from a Size key rather than this one.
        /// </summary>
        public JSONNode ToJsonObject10()
        {
            JSONObject node = new JSONObject();
            node.Add("Operation", new JSONString(From.ToString()));
            node.Add("Safe Mode file lock found. Deleting it and exiting Safe Mode.", new JSONString(To.ToString()));
            return node;
        }

        /// <summary>
        /// Each branch runs only when its tested key exists. As in the other numbered readers, the
        /// keys whose values are read differ from the tested keys.
        /// </summary>
        public void FromJsonObject7(JSONNode node)
        {
            if (node.HasKey("Cannot decompress the SAFE MODE archive."))
            {
                From = new Version(node["IconIndex=0"].Value);
            }
            if (node.HasKey("LastWriting"))
            {
                To = new Version(node["*"].Value);
            }
        }

        /// <summary>
        /// This is the object that ToJsonString24 writes; neither of its keys is From or To.
        /// </summary>
        public JSONNode ToJsonObject11()
        {
            JSONObject node = new JSONObject();
            node.Add("Entries", new JSONString(From.ToString()));
            node.Add("HandleBundleUpdate", new JSONString(To.ToString()));
            return node;
        }

        /// <summary>
        /// Reads back what ToJsonObject writes. For a node with From and To members, each string
        /// Value goes to a new Version. A node with only From replaces From and keeps the previous
        /// To, and an empty object changes nothing.
        /// </summary>
        public void FromJsonObject(JSONNode node)
        {
            if (node.HasKey("From"))
            {
                From = new Version(node["From"].Value);
            }
            if (node.HasKey("To"))
            {
                To = new Version(node["To"].Value);
            }
        }

        /// <summary>
        /// Only the second key matches the canonical names, so FromJsonObject applied to this
        /// output would update To and leave From as it was.
        /// </summary>
        public JSONNode ToJsonObject12()
        {
            JSONObject node = new JSONObject();
            node.Add("File {0}/{1}", new JSONString(From.ToString()));
            node.Add("To", new JSONString(To.ToString()));
            return node;
        }

        /// <summary>
        /// Another independent pair of test-and-read steps. Neither field is cleared when its test
        /// fails.
        /// </summary>
        public void FromJsonObject8(JSONNode node)
        {
            if (node.HasKey("CleanAfterSafeModeUpdate"))
            {
                From = new Version(node["Cannot clean the SAFE MODE temporary data. {0}"].Value);
            }
            if (node.HasKey("AvailableBuilds"))
            {
                To = new Version(node["D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\LauncherUpdater.cs"].Value);
            }
        }

        /// <summary>
        /// Compact output of ToJsonObject29; the 1 and 8 do not change it.
        /// </summary>
        public string ToJsonString12()
        {
            JSONNode node = ToJsonObject29();
            StringBuilder builder = new StringBuilder();
            node.WriteToStringBuilder(builder, 1, 8, JSONTextMode.Compact);
            return builder.ToString();
        }

        /// <summary>
        /// This object is serialized by ToJsonString3 in Indent mode, and its two keys are escaped
        /// like any other text when written.
        /// </summary>
        public JSONNode ToJsonObject13()
        {
            JSONObject node = new JSONObject();
            node.Add("Launcher application downloaded successfully.", new JSONString(From.ToString()));
            node.Add("Cannot decompress the SAFE MODE archive.", new JSONString(To.ToString()));
            return node;
        }

        /// <summary>
        /// Canonical writer whose From and To keys are exactly those FromJsonObject tests and
        /// reads. Parsing the output of ToJsonString9 or ToJsonString23 and passing it to
        /// FromJsonObject therefore reassigns both fields from their ToString text.
        /// </summary>
        public JSONNode ToJsonObject()
        {
            JSONObject node = new JSONObject();
            node.Add("From", new JSONString(From.ToString()));
            node.Add("To", new JSONString(To.ToString()));
            return node;
        }

        /// <summary>
        /// Tests and reads unrelated keys for each field. Both reads use Value, so a number or
        /// boolean member would be passed on in its text form.
        /// </summary>
        public void FromJsonObject9(JSONNode node)
        {
            if (node.HasKey("\nattachmentLen="))
            {
                From = new Version(node["null"].Value);
            }
            if (node.HasKey("HandleBundleUpdate"))
            {
                To = new Version(node["true"].Value);
            }
        }

        /// <summary>
        /// Writes From under the From key and To under another key. ToJsonString2 and
        /// ToJsonString25 both serialize it compactly and so return the same text.
        /// </summary>
        public JSONNode ToJsonObject14()
        {
            JSONObject node = new JSONObject();
            node.Add("From", new JSONString(From.ToString()));
            node.Add("*", new JSONString(To.ToString()));
            return node;
        }

        /// <summary>
        /// Compact write of ToJsonObject4; the indent arguments 8 and 1 have no effect.
        /// </summary>
        public string ToJsonString13()
        {
            JSONNode node = ToJsonObject4();
            StringBuilder builder = new StringBuilder();
            node.WriteToStringBuilder(builder, 8, 1, JSONTextMode.Compact);
            return builder.ToString();
        }

        /// <summary>
        /// Compact write of ToJsonObject25 with zero indentation values, which matches what any
        /// other Compact call would produce for that object.
        /// </summary>
        public string ToJsonString14()
        {
            JSONNode node = ToJsonObject25();
            StringBuilder builder = new StringBuilder();
            node.WriteToStringBuilder(builder, 0, 0, JSONTextMode.Compact);
            return builder.ToString();
        }

        /// <summary>
        /// One-line text from ToJsonObject23, whose first key is a long message with line breaks
        /// that appear escaped in the output.
        /// </summary>
        public string ToJsonString15()
        {
            JSONNode node = ToJsonObject23();
            StringBuilder builder = new StringBuilder();
            node.WriteToStringBuilder(builder, 1, 7, JSONTextMode.Compact);
            return builder.ToString();
        }

        /// <summary>
        /// From and To change only under their own tests. Reading To from an Update member is
        /// shared with FromJsonObject5 and FromJsonObject11.
        /// </summary>
        public void FromJsonObject10(JSONNode node)
        {
            if (node.HasKey("D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\BackgroundLauncherUpdater.cs"))
            {
                From = new Version(node["Disk full"].Value);
            }
            if (node.HasKey("The signature file appears to be corrupt."))
            {
                To = new Version(node["Update"].Value);
            }
        }

        /// <summary>
        /// Like ToJsonObject14, this keeps From under the From key and To under a different key.
        /// </summary>
        public JSONNode ToJsonObject15()
        {
            JSONObject node = new JSONObject();
            node.Add("From", new JSONString(From.ToString()));
            node.Add("Processor: ", new JSONString(To.ToString()));
            return node;
        }

        /// <summary>
        /// This object is written by ToJsonString18. Its keys contain format placeholders in
        /// braces, which JSON treats as plain characters.
        /// </summary>
        public JSONNode ToJsonObject16()
        {
            JSONObject node = new JSONObject();
            node.Add("Decompressed patch {0} to {1}.", new JSONString(From.ToString()));
            node.Add("Launcher update started. The update contains {0} operations.", new JSONString(To.ToString()));
            return node;
        }

        /// <summary>
        /// Both fields are read from the same Update member when their separate tests pass, so in
        /// that case From and To are built from the same text.
        /// </summary>
        public void FromJsonObject11(JSONNode node)
        {
            if (node.HasKey(" in "))
            {
                From = new Version(node["Update"].Value);
            }
            if (node.HasKey("\nGetRemoteBuildsIndexUrl() => "))
            {
                To = new Version(node["Update"].Value);
            }
        }

        /// <summary>
        /// Tests and reads distinct keys per field, and a field whose test fails keeps its earlier
        /// value.
        /// </summary>
        public void FromJsonObject12(JSONNode node)
        {
            if (node.HasKey("The delta file uses a newer file format than this program can handle."))
            {
                From = new Version(node["Context is set to dirty: updater restart required. The files "].Value);
            }
            if (node.HasKey("DeleteOldFile"))
            {
                To = new Version(node["MHz ("].Value);
            }
        }

        /// <summary>
        /// The To branch depends on a key that FromJsonObject21 also tests, but it reads a
        /// different key.
        /// </summary>
        public void FromJsonObject13(JSONNode node)
        {
            if (node.HasKey("D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\UpdatingContext.cs"))
            {
                From = new Version(node["===> ["].Value);
            }
            if (node.HasKey("Background Launcher Updating"))
            {
                To = new Version(node["-d com.apple.quarantine \""].Value);
            }
        }

        /// <summary>
        /// Indent mode with 5 and 1 places the members of ToJsonObject30 at 6 spaces and the brace
        /// at 5, where ToJsonString6 puts the brace at 3.
        /// </summary>
        public string ToJsonString16()
        {
            JSONNode node = ToJsonObject30();
            StringBuilder builder = new StringBuilder();
            node.WriteToStringBuilder(builder, 5, 1, JSONTextMode.Indent);
            return builder.ToString();
        }

        /// <summary>
        /// Both tested keys are long texts. HasKey matches them exactly, so any change in spelling
        /// or whitespace means the branch is skipped.
        /// </summary>
        public void FromJsonObject14(JSONNode node)
        {
            if (node.HasKey("An unexpected error occurred while updating GalsaRix Virtual.\n\nPlease restart the launcher and try again. If the problem persists, please contact support."))
            {
                From = new Version(node["Update context completed initialization."].Value);
            }
            if (node.HasKey("D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\PatcherUpdater.cs"))
            {
                To = new Version(node["\nattachment tail (last 2000 chars):\n"].Value);
            }
        }

        /// <summary>
        /// The From branch depends on the same key that FromJsonObject14 tests for its To branch.
        /// </summary>
        public void FromJsonObject15(JSONNode node)
        {
            if (node.HasKey("D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\PatcherUpdater.cs"))
            {
                From = new Version(node[""].Value);
            }
            if (node.HasKey(""))
            {
                To = new Version(node["BravoZo"].Value);
            }
        }

        public JSONNode ToJsonObject17()
        {
            JSONObject node = new JSONObject();
            node.Add("/", new JSONString(From.ToString()));
            node.Add("No message", new JSONString(To.ToString()));
            return node;
        }

        /// <summary>
        /// Shared by ToJsonString4, 7 and 10. Its second key contains brace placeholders that are
        /// written unchanged.
        /// </summary>
        public JSONNode ToJsonObject18()
        {
            JSONObject node = new JSONObject();
            node.Add("", new JSONString(From.ToString()));
            node.Add("{0}/{1}", new JSONString(To.ToString()));
            return node;
        }

        /// <summary>
        /// This object is the one behind ToJsonString1, and its keys differ from the canonical From
        /// and To.
        /// </summary>
        public JSONNode ToJsonObject19()
        {
            JSONObject node = new JSONObject();
            node.Add("CleanAfterSafeModeUpdate", new JSONString(From.ToString()));
            node.Add("OS: ", new JSONString(To.ToString()));
            return node;
        }

        /// <summary>
        /// The first key is a carriage return and line feed, which SimpleJSON writes as escape
        /// sequences inside the quoted key.
        /// </summary>
        public JSONNode ToJsonObject20()
        {
            JSONObject node = new JSONObject();
            node.Add("\r\n", new JSONString(From.ToString()));
            node.Add(" - ", new JSONString(To.ToString()));
            return node;
        }

        /// <summary>
        /// The To branch runs when a To member exists but reads its value under another key. Output
        /// from ToJsonObject would pass that test and then read a key it lacks.
        /// </summary>
        public void FromJsonObject16(JSONNode node)
        {
            if (node.HasKey("Downloading new launcher application..."))
            {
                From = new Version(node["'\r\n            LOG_PATH='"].Value);
            }
            if (node.HasKey("To"))
            {
                To = new Version(node["\\\""].Value);
            }
        }

        /// <summary>
        /// Tests and reads a separate key pair for each field, leaving a field untouched when its
        /// test fails.
        /// </summary>
        public void FromJsonObject17(JSONNode node)
        {
            if (node.HasKey("ERR"))
            {
                From = new Version(node["A required file is currently in use by another process (this can happen if GalsaRix Virtual, or an Anti-Virus scanner, is still running).\n\nPlease close any running instances and try again."].Value);
            }
            if (node.HasKey("desktop.ini"))
            {
                To = new Version(node[""].Value);
            }
        }

        public JSONNode ToJsonObject21()
        {
            JSONObject node = new JSONObject();
            node.Add("===> [", new JSONString(From.ToString()));
            node.Add("POST", new JSONString(To.ToString()));
            return node;
        }

        public JSONNode ToJsonObject22()
        {
            JSONObject node = new JSONObject();
            node.Add("Download", new JSONString(From.ToString()));
            node.Add("Updating ", new JSONString(To.ToString()));
            return node;
        }

        /// <summary>
        /// From and To hold their default values until they are assigned or set by a FromJsonObject
        /// method, and every ToJsonObject variant calls ToString on both.
        /// </summary>
        public PatchIndexEntry()
        {
        }

        /// <summary>
        /// This object is serialized by ToJsonString15; its first key is a multi-line message that
        /// is escaped on output.
        /// </summary>
        public JSONNode ToJsonObject23()
        {
            JSONObject node = new JSONObject();
            node.Add("An error occurred while downloading the required application files.\n\nPlease restart the launcher and try again.", new JSONString(From.ToString()));
            node.Add("X4", new JSONString(To.ToString()));
            return node;
        }

        /// <summary>
        /// Of the canonical pair, only From is stored under its own key, so a round trip through
        /// FromJsonObject restores From alone. ToJsonString8, 21 and 22 all use this object.
        /// </summary>
        public JSONNode ToJsonObject24()
        {
            JSONObject node = new JSONObject();
            node.Add("From", new JSONString(From.ToString()));
            node.Add("%", new JSONString(To.ToString()));
            return node;
        }

        /// <summary>
        /// Indent mode with 7 and 3 on ToJsonObject33 puts members 10 spaces in and the closing
        /// brace 7 in.
        /// </summary>
        public string ToJsonString17()
        {
            JSONNode node = ToJsonObject33();
            StringBuilder builder = new StringBuilder();
            node.WriteToStringBuilder(builder, 7, 3, JSONTextMode.Indent);
            return builder.ToString();
        }

        /// <summary>
        /// Same independent test-and-read pattern: neither assignment depends on the other.
        /// </summary>
        public void FromJsonObject18(JSONNode node)
        {
            if (node.HasKey("D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\IO\\Advanced\\Chunked\\ChunkedDownloader.IDownloader.cs"))
            {
                From = new Version(node["ValidateLocalFiles"].Value);
            }
            if (node.HasKey("No updater definition found. The Launcher cannot be validated or updated."))
            {
                To = new Version(node["PatcherUpdaterSafeMode"].Value);
            }
        }

        /// <summary>
        /// Applies the same 7 and 3 Indent settings as ToJsonString17 to ToJsonObject16, so the two
        /// outputs share their layout but not their keys.
        /// </summary>
        public string ToJsonString18()
        {
            JSONNode node = ToJsonObject16();
            StringBuilder builder = new StringBuilder();
            node.WriteToStringBuilder(builder, 7, 3, JSONTextMode.Indent);
            return builder.ToString();
        }

        /// <summary>
        /// Each version is read from a key other than its tested key, and a failed test leaves that
        /// field as it was.
        /// </summary>
        public void FromJsonObject19(JSONNode node)
        {
            if (node.HasKey("xattr"))
            {
                From = new Version(node["\nerrorTextLen="].Value);
            }
            if (node.HasKey("Patches"))
            {
                To = new Version(node["D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Launcher.cs"].Value);
            }
        }

        /// <summary>
        /// This object is the one serialized by ToJsonString14.
        /// </summary>
        public JSONNode ToJsonObject25()
        {
            JSONObject node = new JSONObject();
            node.Add("D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\UpdatingContext.cs", new JSONString(From.ToString()));
            node.Add("debug_report_launcher.txt", new JSONString(To.ToString()));
            return node;
        }

        /// <summary>
        /// Compact output of ToJsonObject9; the 7 and 1 do not change it.
        /// </summary>
        public string ToJsonString19()
        {
            JSONNode node = ToJsonObject9();
            StringBuilder builder = new StringBuilder();
            node.WriteToStringBuilder(builder, 7, 1, JSONTextMode.Compact);
            return builder.ToString();
        }

        public JSONNode ToJsonObject26()
        {
            JSONObject node = new JSONObject();
            node.Add("Size", new JSONString(From.ToString()));
            // The second key is a long multi-line text. SimpleJSON escapes its quotes,
            // backslashes, carriage returns and line feeds when writing, so the result is still
            // one quoted key.
            node.Add("'\r\n\r\n            log() {\r\n                echo \"$(date): $1\" >> \"$LOG_PATH\"\r\n            }\r\n\r\n            log \"Starting launcher update helper script...\"\r\n\r\n            log \"Waiting for original app to quit...\"\r\n            attempts=0\r\n            while lsof -Fn \"$OLD_APP_PATH\" | grep -q \"$APP_NAME\"; do\r\n                sleep 1\r\n                ((attempts++))\r\n                if [ \"$attempts\" -ge 10 ]; then\r\n                    log \"ERROR: Timed out waiting for original app to quit.\"\r\n                    exit 1\r\n                fi\r\n            done\r\n            log \"Original app has quit.\"\r\n\r\n            log \"Moving old application to ${TRASHED_APP}\"\r\n            if ! mv \"$OLD_APP_PATH\" \"$TRASHED_APP\"; then\r\n                log \"ERROR: Failed to move old application to trash. Aborting.\"\r\n                exit 1\r\n            fi\r\n\r\n            # Use osascript to move the new app and relaunch.\r\n            log \"Requesting administrator privileges to move new application.\"\r\n            osascript -e 'do shell script \"mv \\\"", new JSONString(To.ToString()));
            return node;
        }

        public JSONNode ToJsonObject27()
        {
            JSONObject node = new JSONObject();
            node.Add("debug_report_pregame.txt", new JSONString(From.ToString()));
            node.Add("desktop.ini", new JSONString(To.ToString()));
            return node;
        }

        /// <summary>
        /// Two fixed keys, with ToString called on From before To.
        /// </summary>
        public JSONNode ToJsonObject28()
        {
            JSONObject node = new JSONObject();
            node.Add("GetBuildDefinition", new JSONString(From.ToString()));
            node.Add("LastWriting", new JSONString(To.ToString()));
            return node;
        }

        /// <summary>
        /// Compact output of ToJsonObject27, the same whatever indent values are passed.
        /// </summary>
        public string ToJsonString20()
        {
            JSONNode node = ToJsonObject27();
            StringBuilder builder = new StringBuilder();
            node.WriteToStringBuilder(builder, 1, 1, JSONTextMode.Compact);
            return builder.ToString();
        }

        /// <summary>
        /// Two fixed keys, with From's text stored under a single-character key.
        /// </summary>
        public JSONNode ToJsonObject29()
        {
            JSONObject node = new JSONObject();
            node.Add("*", new JSONString(From.ToString()));
            node.Add("D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\UpdatingContext.cs", new JSONString(To.ToString()));
            return node;
        }

        /// <summary>
        /// Reads To from a key that holds format placeholders. The placeholders are not filled in,
        /// because HasKey and the indexer compare the text as it is.
        /// </summary>
        public void FromJsonObject20(JSONNode node)
        {
            if (node.HasKey("macOS Updater: Downloaded .app bundle zip hash mismatch. Expected: "))
            {
                From = new Version(node[""].Value);
            }
            if (node.HasKey("]. Found ["))
            {
                To = new Version(node["Failed to download [{0}] files after [{1}] retries"].Value);
            }
        }

        /// <summary>
        /// From is built from an Operation member and To from a Size member, each only when its own
        /// tested key is present.
        /// </summary>
        public void FromJsonObject21(JSONNode node)
        {
            if (node.HasKey("_"))
            {
                From = new Version(node["Operation"].Value);
            }
            if (node.HasKey("Background Launcher Updating"))
            {
                To = new Version(node["Size"].Value);
            }
        }

        /// <summary>
        /// Same object and mode as ToJsonString8, so the 6 and 5 leave the text identical to that
        /// method's output.
        /// </summary>
        public string ToJsonString21()
        {
            JSONNode node = ToJsonObject24();
            StringBuilder builder = new StringBuilder();
            node.WriteToStringBuilder(builder, 6, 5, JSONTextMode.Compact);
            return builder.ToString();
        }

        /// <summary>
        /// Also equal to ToJsonString8's output, since Compact mode does not use the 1 and 1.
        /// </summary>
        public string ToJsonString22()
        {
            JSONNode node = ToJsonObject24();
            StringBuilder builder = new StringBuilder();
            node.WriteToStringBuilder(builder, 1, 1, JSONTextMode.Compact);
            return builder.ToString();
        }

        /// <summary>
        /// This is the object behind ToJsonString6 and ToJsonString16, whose outputs differ only in
        /// whitespace.
        /// </summary>
        public JSONNode ToJsonObject30()
        {
            JSONObject node = new JSONObject();
            node.Add("IconIndex=0", new JSONString(From.ToString()));
            node.Add("Reading signature", new JSONString(To.ToString()));
            return node;
        }

        /// <summary>
        /// This is the object behind ToJsonString5; its first key is a single line feed, which is
        /// escaped when written.
        /// </summary>
        public JSONNode ToJsonObject31()
        {
            JSONObject node = new JSONObject();
            node.Add("\n", new JSONString(From.ToString()));
            node.Add("Launcher update SAFE MODE: COMPLETED", new JSONString(To.ToString()));
            return node;
        }

        /// <summary>
        /// Canonical object in Compact mode. The result is one line holding both members with no
        /// whitespace, for example {"From":"&lt;From text&gt;","To":"&lt;To text&gt;"}, and the 2
        /// and 2 are not applied.
        /// </summary>
        public string ToJsonString23()
        {
            JSONNode node = ToJsonObject();
            StringBuilder builder = new StringBuilder();
            node.WriteToStringBuilder(builder, 2, 2, JSONTextMode.Compact);
            return builder.ToString();
        }

        /// <summary>
        /// This is the object serialized by ToJsonString11 in Compact mode.
        /// </summary>
        public JSONNode ToJsonObject32()
        {
            JSONObject node = new JSONObject();
            node.Add("D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\UpdatingContext.cs", new JSONString(From.ToString()));
            node.Add("/s", new JSONString(To.ToString()));
            return node;
        }

        /// <summary>
        /// Each field depends on its own tested key and takes its value from a different key.
        /// </summary>
        public void FromJsonObject22(JSONNode node)
        {
            if (node.HasKey("CreateBackupForOldLauncherFiles"))
            {
                From = new Version(node["IconIndex=0"].Value);
            }
            if (node.HasKey("]"))
            {
                To = new Version(node[""].Value);
            }
        }

        /// <summary>
        /// A To member controls the From assignment here, and From is read from a DebugMode member.
        /// To is set only when the other tested key exists.
        /// </summary>
        public void FromJsonObject23(JSONNode node)
        {
            if (node.HasKey("To"))
            {
                From = new Version(node["DebugMode"].Value);
            }
            if (node.HasKey("D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\UpdatingContext.cs"))
            {
                To = new Version(node["INF"].Value);
            }
        }

        /// <summary>
        /// This is the object behind ToJsonString17, and both of its keys are message texts.
        /// </summary>
        public JSONNode ToJsonObject33()
        {
            JSONObject node = new JSONObject();
            node.Add("Download Failed", new JSONString(From.ToString()));
            node.Add("The server does not support chunked downloading. Consider using a different downloader.", new JSONString(To.ToString()));
            return node;
        }

        /// <summary>
        /// Compact output of ToJsonObject11; the 6 and 8 are not applied.
        /// </summary>
        public string ToJsonString24()
        {
            JSONNode node = ToJsonObject11();
            StringBuilder builder = new StringBuilder();
            node.WriteToStringBuilder(builder, 6, 8, JSONTextMode.Compact);
            return builder.ToString();
        }

        /// <summary>
        /// A From member controls the From assignment, but the value is read from another key, and
        /// To depends on a RelativePath member instead.
        /// </summary>
        public void FromJsonObject24(JSONNode node)
        {
            if (node.HasKey("From"))
            {
                From = new Version(node["D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\Updater.cs"].Value);
            }
            if (node.HasKey("RelativePath"))
            {
                To = new Version(node["Opened"].Value);
            }
        }

        /// <summary>
        /// Same object and mode as ToJsonString2, so the two methods return identical text.
        /// </summary>
        public string ToJsonString25()
        {
            JSONNode node = ToJsonObject14();
            StringBuilder builder = new StringBuilder();
            node.WriteToStringBuilder(builder, 1, 6, JSONTextMode.Compact);
            return builder.ToString();
        }

        /// <summary>
        /// A From member controls the To assignment here, and both values are read from keys other
        /// than the ones tested.
        /// </summary>
        public void FromJsonObject25(JSONNode node)
        {
            if (node.HasKey(""))
            {
                From = new Version(node["D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\BackgroundLauncherUpdater.cs"].Value);
            }
            if (node.HasKey("From"))
            {
                To = new Version(node["D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\PatcherUpdater.cs"].Value);
            }
        }
    }
}
