/*
 * Turns an HTML string into plain text through a fixed chain of static regex passes. Unescape
 * hands the text to RemoveScripts, CollapseWhitespace, ReplaceLineTags, RemoveTags and
 * DecodeEntities in turn, each working on the previous step's output. Every pattern, replacement
 * and entity-table string is stored encoded and is passed through StringDecryptor.Decrypt when it
 * is needed. DecodeEntities calls DecodeEntity once per matched reference, which tries a direct
 * numeric code, then entityTable, then a lower-cased lookup, and finally the numeric code again.
 * Both tables are static, built on first use and reused by every later call.
 */
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;

internal class HtmlUnescaper
{
    /// <summary>
    /// Created by DecodeEntity on its first call and shared by all later calls; null until then.
    /// </summary>
    private static Hashtable entityTable;
    /// <summary>
    /// Created by DecodeEntityIgnoreCase on its first call; stays null if no reference ever reaches
    /// the case-insensitive lookup.
    /// </summary>
    private static Hashtable lowerCaseEntityTable;

    /// <summary>
    /// Every member is static, so an instance carries no state and callers use Unescape on the type
    /// itself.
    /// </summary>
    internal HtmlUnescaper()
    {
    }

    /// <summary>
    /// Null input makes the first Regex.Replace throw ArgumentNullException; empty input passes
    /// through every step unchanged and comes back empty.
    /// </summary>
    internal static string Unescape(string html)
    {
        string text = html;

        // Order matters here: each pass sees only what the previous pass left, so moving a step
        // changes which patterns can still match.
        text = RemoveScripts(text);

        text = CollapseWhitespace(text);

        text = ReplaceLineTags(text);

        text = RemoveTags(text);

        // Entity decoding comes last, so the characters it produces are never re-read by the
        // earlier regex passes.
        text = DecodeEntities(text);

        return text;
    }

    private static string RemoveScripts(string html)
    {
        // Decoded afresh on every call. It is applied with Singleline, so a wildcard in the
        // pattern also matches line breaks, and with IgnoreCase; every match is deleted outright.
        string scriptPattern = StringDecryptor.Decrypt("ᒥᓜᓌᓛᓒᓙᓝᓄᓇᒧᓆᒓᒨᒧᒗᒓᒨᒥᒘᓜᓌᓛᓒᓙᓝᒧ");

        string result = Regex.Replace(html, scriptPattern, string.Empty, RegexOptions.IgnoreCase | RegexOptions.Singleline);


        string stylePattern = StringDecryptor.Decrypt("ᒥᓜᓝᓢᓕᓎᓄᓇᒧᓆᒓᒨᒧᒗᒓᒨᒥᒘᓜᓝᓢᓕᓎᒧ");

        // Runs on the result of the first removal, so text that the first pattern already deleted
        // is never seen by this one.
        result = Regex.Replace(result, stylePattern, string.Empty, RegexOptions.IgnoreCase | RegexOptions.Singleline);


        string headPattern = StringDecryptor.Decrypt("ᒥᓑᓎᓊᓍᓄᓇᒧᓆᒓᒨᒧᒗᒓᒨᒥᒘᓑᓎᓊᓍᒧ");

        result = Regex.Replace(result, headPattern, string.Empty, RegexOptions.IgnoreCase | RegexOptions.Singleline);


        return result;
    }

    /// <summary>
    /// Walks the input in alternating steps: a run matched by textRegex is appended with its
    /// whitespaceRegex matches replaced, then a blockRegex match is copied unchanged. When
    /// blockRegex finds nothing more, the remainder is copied as it is and the loop ends.
    /// </summary>
    private static string CollapseWhitespace(string html)
    {
        string textPattern = StringDecryptor.Decrypt("ᒑᒉᒑᒨᒊᒥᓙᓛᓎᒒᒥᒉᓄᓇᒥᓆᒓᒉᒒᒓ");

        // IgnorePatternWhitespace means literal whitespace in the decoded pattern is ignored and a
        // # starts a pattern comment, unlike the other regexes in this class.
        Regex textRegex = new Regex(textPattern, RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);

        string blockPattern = StringDecryptor.Decrypt("ᒥᓙᓛᓎᓄᓇᒧᓆᒓᒨᒧᒗᒓᒨᒥᒘᓙᓛᓎᒧ");

        Regex blockRegex = new Regex(blockPattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);

        // Built once per call and applied to every text run the loop finds.
        Regex whitespaceRegex = new Regex(StringDecryptor.Decrypt("ᓅᓜᒔ"));

        StringBuilder output = new StringBuilder();

        Match match;

        int position = 0;

        // Empty input never enters the loop and yields an empty string.
        while (position < html.Length)
        {
            // Match with a start index searches from position onward; position is then advanced by
            // the match length only, not moved to the index where the match ends.
            match = textRegex.Match(html, position);

            // A failed match has Length 0, so nothing is appended and control passes straight to
            // the block step.
            if (match.Length > 0)
            {
                string text = match.Value;

                // Each whitespaceRegex match inside the run is replaced as a whole by the single
                // decoded replacement string.
                output.Append(whitespaceRegex.Replace(text, StringDecryptor.Decrypt("ᒉ")));

                position += match.Length;
            }

            // Checked again because the text run may already have consumed the rest of the input.
            if (position < html.Length)
            {
                match = blockRegex.Match(html, position);

                if (match.Success)
                {
                    string block = match.Value;

                    // Copied verbatim, so whitespace inside a block match is not collapsed.
                    output.Append(block);

                    position += match.Length;
                }
                else
                {
                    // With no further block match, everything from position on is appended
                    // unchanged, including its whitespace.
                    string rest = html.Substring(position);

                    output.Append(rest);

                    // Jumping to the end is what stops the loop after the remainder has been
                    // copied.
                    position = html.Length;
                }
            }
        }

        return output.ToString();
    }

    /// <summary>
    /// Eight replacements in a fixed order, each on the previous result; some matches become a
    /// decoded replacement string and the rest are deleted. These patterns use IgnoreCase only,
    /// without Singleline.
    /// </summary>
    private static string ReplaceLineTags(string html)
    {
        string breakPattern = StringDecryptor.Decrypt("ᒥᓋᓛᓄᓇᒧᓆᒓᒧ");

        string result = Regex.Replace(html, breakPattern, StringDecryptor.Decrypt("ᑶᑳ"), RegexOptions.IgnoreCase);


        string paragraphPattern = StringDecryptor.Decrypt("ᒥᓙᓄᓇᒧᓆᒓᒧ");

        // The replacement here is a different encoded string from the one used for breakPattern,
        // so these matches expand to their own text.
        result = Regex.Replace(result, paragraphPattern, StringDecryptor.Decrypt("ᑶᑳᑶᑳ"), RegexOptions.IgnoreCase);


        string paragraphEndPattern = StringDecryptor.Decrypt("ᒥᒘᒹᓄᓇᒧᓆᒓᒧ");

        // Matches of this pattern are deleted rather than replaced.
        result = Regex.Replace(result, paragraphEndPattern, string.Empty, RegexOptions.IgnoreCase);


        string divPattern = StringDecryptor.Decrypt("ᒥᓑᓅᓍᓄᓇᒧᓆᒓᒧ");

        result = Regex.Replace(result, divPattern, StringDecryptor.Decrypt("ᑶᑳ"), RegexOptions.IgnoreCase);


        string divEndPattern = StringDecryptor.Decrypt("ᒥᒘᓑᓅᓍᓄᓇᒧᓆᒓᒧ");

        result = Regex.Replace(result, divEndPattern, StringDecryptor.Decrypt("ᑶᑳ"), RegexOptions.IgnoreCase);


        string listPattern = StringDecryptor.Decrypt("ᒥᒑᓘᓕᓥᓞᓕᒒᓄᓇᒧᓆᒓᒧ");

        result = Regex.Replace(result, listPattern, StringDecryptor.Decrypt("ᑶᑳ"), RegexOptions.IgnoreCase);


        string listEndPattern = StringDecryptor.Decrypt("ᒥᒘᒑᓘᓕᓥᓞᓕᒒᓄᓇᒧᓆᒓᒧ");

        result = Regex.Replace(result, listEndPattern, string.Empty, RegexOptions.IgnoreCase);


        string itemPattern = StringDecryptor.Decrypt("ᒥᓕᓒᓄᓇᒧᓆᒓᒧ");

        result = Regex.Replace(result, itemPattern, StringDecryptor.Decrypt("ᑶᑳ"), RegexOptions.IgnoreCase);


        string itemEndPattern = StringDecryptor.Decrypt("ᒥᒘᓕᓒᓄᓇᒧᓆᒓᒧ");

        result = Regex.Replace(result, itemEndPattern, string.Empty, RegexOptions.IgnoreCase);


        return result;
    }

    /// <summary>
    /// Deletes every match of one decoded pattern. It runs after ReplaceLineTags, so anything that
    /// pass rewrote has already become its replacement text before this deletion.
    /// </summary>
    private static string RemoveTags(string html)
    {
        string tagPattern = StringDecryptor.Decrypt("ᒥᓄᓇᒧᓆᒓᒧ");

        return Regex.Replace(html, tagPattern, string.Empty, RegexOptions.IgnoreCase);
    }

    /// <summary>
    /// Each match of the decoded pattern is handed to DecodeEntity and replaced by the string it
    /// returns; a match that cannot be resolved comes back as its own trimmed text.
    /// </summary>
    private static string DecodeEntities(string html)
    {
        string entityPattern = StringDecryptor.Decrypt("ᒏᓄᓇᒤᒉᓅᓛᓅᓗᓆᒓᒗ");

        // IgnoreCase affects only which text matches here; DecodeEntity still performs an exact,
        // case-sensitive table lookup before falling back to the lower-cased one.
        return Regex.Replace(html, entityPattern, new MatchEvaluator(DecodeEntity), RegexOptions.IgnoreCase);
    }

    /// <summary>
    /// Resolves one matched reference in stages. A parsed code from 9 to 126 is returned at once;
    /// otherwise the exact table is tried, then DecodeEntityIgnoreCase, and finally the parsed code
    /// is turned into a character.
    /// </summary>
    private static string DecodeEntity(Match match)
    {
        // Built outside the try block, so an exception raised while building the table, such as a
        // duplicate key, leaves this method and Unescape instead of being swallowed.
        if (entityTable == null)
        {
            entityTable = BuildEntityTable();
        }
        // Trimmed so surrounding whitespace in the match cannot defeat the exact lookup; an
        // unresolved reference is returned in this trimmed form.
        string entity = match.Value.Trim();

        string result = entity;

        string numberPattern = StringDecryptor.Decrypt("ᒏᒌᒑᒨᒥᓗᓞᓖᓋᓎᓛᒧᓅᓍᒔᒒ");

        // -1 stands for "no number parsed" and keeps the final numeric fallback from running.
        int code = -1;

        try
        {
            // Regex.Match returns an unsuccessful match rather than null, and the named group's
            // Value is then empty, so the length test below is what skips parsing.
            Match numberMatch = Regex.Match(entity, numberPattern);

            string groupName = StringDecryptor.Decrypt("ᓗᓞᓖᓋᓎᓛ");

            if (numberMatch != null && numberMatch.Groups[groupName].Value != null && numberMatch.Groups[groupName].Value.Trim().Length > 0)
            {
                string number = numberMatch.Groups[groupName].Value;

                // int.Parse throws on text it cannot read or on a value beyond int range; the
                // empty catch swallows that, and code stays -1, so only the tables can resolve the
                // reference.
                code = int.Parse(number);

                // Only codes 9 through 126 return here without consulting the tables: 65 yields
                // the single character with code 65, while 8 or 127 go on to the lookups.
                if (code > 8 && code < 127)
                {
                    char character = (char)code;

                    return character.ToString();
                }
            }
        }
        catch
        {
        }

        // Exact, case-sensitive lookup; Hashtable returns null for a key it does not hold.
        object replacement = entityTable[entity];

        if (replacement != null)
        {
            // The cast relies on every value in the table being a string, which holds for each Add
            // call in this class.
            result = (string)replacement;
        }

        // A table value equal to its key cannot be told apart from a miss here, so such an entry
        // still falls through to the case-insensitive lookup.
        if (result == entity)
        {
            result = DecodeEntityIgnoreCase(entity);
        }

        // Reached only when neither table resolved the reference. 200 gives the character with
        // code 200; a code above 0xFFFF gives its surrogate pair.
        if (result == entity && code > -1)
        {
            char character = (char)code;

            result = code > 0xFFFF && code <= 0x10FFFF ? char.ConvertFromUtf32(code) : character.ToString();
        }

        return result;
    }

    /// <summary>
    /// Lower-cases the reference and looks it up in lowerCaseEntityTable, building that table on
    /// the first call. On a miss it returns the original text, not the lower-cased key, so
    /// DecodeEntity's equality test still sees the reference as unresolved.
    /// </summary>
    private static string DecodeEntityIgnoreCase(string entity)
    {
        if (lowerCaseEntityTable == null)
        {
            lowerCaseEntityTable = BuildLowerCaseEntityTable();
        }
        // ToLower follows the current culture. A key stored in the lower-case table that ToLower
        // would change can never be found.
        string key = entity.ToLower();

        string result = entity;

        object replacement = lowerCaseEntityTable[key];

        if (replacement != null)
        {
            result = (string)replacement;
        }

        return result;
    }

    /// <summary>
    /// Decodes both key and value before inserting. Hashtable.Add throws ArgumentException when a
    /// key is already present, so within one table every encoded key must decode to a distinct
    /// string; repeated values are allowed.
    /// </summary>
    private static void AddEntity(Hashtable table, string encodedEntity, string encodedText)
    {
        table.Add(StringDecryptor.Decrypt(encodedEntity), StringDecryptor.Decrypt(encodedText));
    }

    /// <summary>
    /// Case-sensitive table for the first lookup in DecodeEntity. Entries mostly come in adjacent
    /// pairs whose keys differ but whose encoded values are the same, so two spellings of one
    /// reference decode to the same text.
    /// </summary>
    private static Hashtable BuildEntityTable()
    {
        Hashtable table = new Hashtable();

        AddEntity(table, "ᒏᓚᓞᓘᓝᒤ", "ᒋ");
        AddEntity(table, "ᒏᓊᓖᓙᒤ", "ᒏ");
        AddEntity(table, "ᒏᓏᓛᓊᓜᓕᒤ", "ᒘ");
        AddEntity(table, "ᒏᓕᓝᒤ", "ᒥ");
        AddEntity(table, "ᒏᓐᓝᒤ", "ᒧ");
        AddEntity(table, "ᒏᓕᓜᓚᓞᓘᒤ", "㒁");
        AddEntity(table, "ᒏᓛᓜᓚᓞᓘᒤ", "㒂");
        // Added directly rather than through AddEntity, so only the key is decoded and the value
        // is stored exactly as written.
        table.Add(StringDecryptor.Decrypt("ᒏᓜᓋᓚᓞᓘᒤ"), "¦");
        AddEntity(table, "ᒏᓕᓍᓚᓞᓘᒤ", "㒅");
        AddEntity(table, "ᒏᓛᓍᓚᓞᓘᒤ", "㒆");
        AddEntity(table, "ᒏᓋᓍᓚᓞᓘᒤ", "㒇");
        AddEntity(table, "ᒏᓍᓊᓐᓐᓎᓛᒤ", "㒉");
        AddEntity(table, "ᒏᒭᓊᓐᓐᓎᓛᒤ", "㒊");
        AddEntity(table, "ᒏᓙᓎᓛᓖᓒᓕᒤ", "㒙");
        AddEntity(table, "ᒏᓕᓜᓊᓚᓞᓘᒤ", "㒢");
        AddEntity(table, "ᒏᓛᓜᓊᓚᓞᓘᒤ", "㒣");
        AddEntity(table, "ᒏᓜᓙᓊᓍᓎᓜᒤ", "㫉");
        AddEntity(table, "ᒏᓌᓕᓞᓋᓜᒤ", "㫌");
        AddEntity(table, "ᒏᓑᓎᓊᓛᓝᓜᒤ", "㫎");
        AddEntity(table, "ᒏᓍᓒᓊᓖᓜᒤ", "㫏");
        AddEntity(table, "ᒏᓘᓕᓒᓗᓎᒤ", "㒧");
        AddEntity(table, "ᒏᓕᓊᓛᓛᒤ", "㗹");
        AddEntity(table, "ᒏᓞᓊᓛᓛᒤ", "㗺");
        AddEntity(table, "ᒏᓛᓊᓛᓛᒤ", "㗻");
        AddEntity(table, "ᒏᓍᓊᓛᓛᒤ", "㗼");
        AddEntity(table, "ᒏᓝᓛᓊᓍᓎᒤ", "㖋");
        AddEntity(table, "ᒏᓗᓍᓊᓜᓑᒤ", "㑼");
        AddEntity(table, "ᒏᒌᒚᒞᒙᒤ", "㑼");
        AddEntity(table, "ᒏᓖᓍᓊᓜᓑᒤ", "㑽");
        AddEntity(table, "ᒏᒌᒚᒞᒚᒤ", "㑽");
        AddEntity(table, "ᒏᓗᓋᓜᓙᒤ", "ᒉ");
        AddEntity(table, "ᒏᒌᒚᒟᒙᒤ", "ᒉ");
        AddEntity(table, "ᒏᓒᓎᓡᓌᓕᒤ", "ᔊ");
        AddEntity(table, "ᒏᒌᒚᒟᒚᒤ", "ᔊ");
        AddEntity(table, "ᒏᓌᓎᓗᓝᒤ", "ᔋ");
        AddEntity(table, "ᒏᒌᒚᒟᒛᒤ", "ᔋ");
        AddEntity(table, "ᒏᓙᓘᓞᓗᓍᒤ", "ᔌ");
        AddEntity(table, "ᒏᒌᒚᒟᒜᒤ", "ᔌ");
        AddEntity(table, "ᒏᓌᓞᓛᓛᓎᓗᒤ", "ᔍ");
        AddEntity(table, "ᒏᒌᒚᒟᒝᒤ", "ᔍ");
        AddEntity(table, "ᒏᓢᓎᓗᒤ", "ᔎ");
        AddEntity(table, "ᒏᒌᒚᒟᒞᒤ", "ᔎ");
        AddEntity(table, "ᒏᓋᓛᓟᓋᓊᓛᒤ", "ᔏ");
        AddEntity(table, "ᒏᓋᓛᓔᓋᓊᓛᒤ", "ᔏ");
        AddEntity(table, "ᒏᒌᒚᒟᒟ", "ᔏ");
        AddEntity(table, "ᒏᓜᓎᓌᓝᒤ", "ᔐ");
        AddEntity(table, "ᒏᒌᒚᒟᒠᒤ", "ᔐ");
        AddEntity(table, "ᒏᓞᓖᓕᒤ", "ᔑ");
        AddEntity(table, "ᒏᓍᓒᓎᒤ", "ᔑ");
        AddEntity(table, "ᒏᒌᒚᒟᒡᒤ", "ᔑ");
        AddEntity(table, "ᒏᓌᓘᓙᓢᒤ", "ᔒ");
        AddEntity(table, "ᒏᒌᒚᒟᒢᒤ", "ᔒ");
        AddEntity(table, "ᒏᓘᓛᓍᓏᒤ", "ᔓ");
        AddEntity(table, "ᒏᒌᒚᒠᒙᒤ", "ᔓ");
        AddEntity(table, "ᒏᓕᓊᓚᓞᓘᒤ", "ᔔ");
        AddEntity(table, "ᒏᒌᒚᒠᒚᒤ", "ᔔ");
        AddEntity(table, "ᒏᓗᓘᓝᒤ", "ᔕ");
        AddEntity(table, "ᒏᒌᒚᒠᒛᒤ", "ᔕ");
        AddEntity(table, "ᒏᓜᓑᓢᒤ", "ᔖ");
        AddEntity(table, "ᒏᒌᒚᒠᒜᒤ", "ᔖ");
        AddEntity(table, "ᒏᓛᓎᓐᒤ", "ᔗ");
        AddEntity(table, "ᒏᒌᒚᒠᒝᒤ", "ᔗ");
        // This value is encoded the same way as the key on the next line, so that next key maps to
        // itself and DecodeEntity treats it like a miss.
        AddEntity(table, "ᒏᓖᓊᓌᓛᒤ", "ᒏᓑᓒᓋᓊᓛᒤ");
        AddEntity(table, "ᒏᓑᓒᓋᓊᓛᒤ", "ᒏᓑᓒᓋᓊᓛᒤ");
        AddEntity(table, "ᒏᒌᒚᒠᒞᒤ", "ᒏᓑᓒᓋᓊᓛᒤ");
        AddEntity(table, "ᒏᓍᓎᓐᒤ", "ᔙ");
        AddEntity(table, "ᒏᒌᒚᒠᒟᒤ", "ᔙ");
        AddEntity(table, "ᒏᓙᓕᓞᓜᓖᓗᒤ", "ᔚ");
        AddEntity(table, "ᒏᒌᒚᒠᒠᒤ", "ᔚ");
        AddEntity(table, "ᒏᓜᓞᓙᒛᒤ", "ᔛ");
        AddEntity(table, "ᒏᒌᒚᒠᒡᒤ", "ᔛ");
        AddEntity(table, "ᒏᓜᓞᓙᒜᒤ", "ᔜ");
        AddEntity(table, "ᒏᒌᒚᒠᒢᒤ", "ᔜ");
        AddEntity(table, "ᒏᓊᓌᓞᓝᓎᒤ", "ᔝ");
        AddEntity(table, "ᒏᒌᒚᒡᒙᒤ", "ᔝ");
        AddEntity(table, "ᒏᓖᓒᓌᓛᓘᒤ", "ᔞ");
        AddEntity(table, "ᒏᒌᒚᒡᒚᒤ", "ᔞ");
        AddEntity(table, "ᒏᓙᓊᓛᓊᒤ", "ᔟ");
        AddEntity(table, "ᒏᒌᒚᒡᒛᒤ", "ᔟ");
        AddEntity(table, "ᒏᓖᓒᓍᓍᓘᓝᒤ", "ᔠ");
        AddEntity(table, "ᒏᒌᒚᒡᒜᒤ", "ᔠ");
        AddEntity(table, "ᒏᓌᓎᓍᓒᓕᒤ", "ᔡ");
        AddEntity(table, "ᒏᒌᒚᒡᒝᒤ", "ᔡ");
        AddEntity(table, "ᒏᓜᓞᓙᒚᒤ", "ᔢ");
        AddEntity(table, "ᒏᒌᒚᒡᒞᒤ", "ᔢ");
        AddEntity(table, "ᒏᓘᓛᓍᓖᒤ", "ᔣ");
        AddEntity(table, "ᒏᒌᒚᒡᒟᒤ", "ᔣ");
        AddEntity(table, "ᒏᓛᓊᓚᓞᓘᒤ", "ᔤ");
        AddEntity(table, "ᒏᒌᒚᒡᒠᒤ", "ᔤ");
        AddEntity(table, "ᒏᓏᓛᓊᓌᒚᒝᒤ", "ᔥ");
        AddEntity(table, "ᒏᒌᒚᒡᒡᒤ", "ᔥ");
        AddEntity(table, "ᒏᓏᓛᓊᓌᒚᒛᒤ", "ᔦ");
        AddEntity(table, "ᒏᒌᒚᒡᒢᒤ", "ᔦ");
        AddEntity(table, "ᒏᓏᓛᓊᓌᒜᒝᒤ", "ᔧ");
        AddEntity(table, "ᒏᒌᒚᒢᒙᒤ", "ᔧ");
        AddEntity(table, "ᒏᓒᓚᓞᓎᓜᓝᒤ", "ᔨ");
        AddEntity(table, "ᒏᒌᒚᒢᒚᒤ", "ᔨ");
        AddEntity(table, "ᒏᒪᓐᓛᓊᓟᓎᒤ", "ᔩ");
        AddEntity(table, "ᒏᒌᒚᒢᒛᒤ", "ᔩ");
        AddEntity(table, "ᒏᒪᓊᓌᓞᓝᓎᒤ", "ᔪ");
        AddEntity(table, "ᒏᒌᒚᒢᒜᒤ", "ᔪ");
        AddEntity(table, "ᒏᒪᓌᓒᓛᓌᒤ", "ᔫ");
        AddEntity(table, "ᒏᒌᒚᒢᒝᒤ", "ᔫ");
        AddEntity(table, "ᒪᓝᓒᓕᓍᓎᒤ", "ᔬ");
        AddEntity(table, "ᒏᒌᒚᒢᒞᒤ", "ᔬ");
        AddEntity(table, "ᒏᒪᓞᓖᓕᒤ", "ᔭ");
        AddEntity(table, "ᒏᒌᒚᒢᒟᒤ", "ᔭ");
        AddEntity(table, "ᒏᒪᓛᓒᓗᓐᒤ", "ᔮ");
        AddEntity(table, "ᒏᒌᒚᒢᒠᒤ", "ᔮ");
        AddEntity(table, "ᒏᒪᒮᓕᓒᓐᒤ", "ᔯ");
        AddEntity(table, "ᒏᒌᒚᒢᒡᒤ", "ᔯ");
        AddEntity(table, "ᒏᒬᓌᓎᓍᓒᓕᒤ", "ᔰ");
        AddEntity(table, "ᒏᒌᒚᒢᒢᒤ", "ᔰ");
        AddEntity(table, "ᒏᒮᓐᓛᓊᓟᓎᒤ", "ᔱ");
        AddEntity(table, "ᒏᒌᒛᒙᒙᒤ", "ᔱ");
        AddEntity(table, "ᒏᒮᓊᓌᓞᓝᓎᒤ", "ᔲ");
        AddEntity(table, "ᒏᒌᒛᒙᒚᒤ", "ᔲ");
        AddEntity(table, "ᒏᒮᓌᓒᓛᓌᒤ", "ᔳ");
        AddEntity(table, "ᒏᒌᒛᒙᒛᒤ", "ᔳ");
        AddEntity(table, "ᒏᒮᓞᓖᓕᒤ", "ᔴ");
        AddEntity(table, "ᒏᒌᒛᒙᒜᒤ", "ᔴ");
        AddEntity(table, "ᒏᒲᓐᓛᓊᓟᓎᒤ", "ᔵ");
        AddEntity(table, "ᒏᒌᒛᒙᒝᒤ", "ᔵ");
        AddEntity(table, "ᒏᒲᓊᓌᓞᓝᓎᒤ", "ᔶ");
        AddEntity(table, "ᒏᒌᒛᒙᒞᒤ", "ᔶ");
        AddEntity(table, "ᒏᒲᓌᓒᓛᓌᒤ", "ᔷ");
        AddEntity(table, "ᒏᒌᒛᒙᒟᒤ", "ᔷ");
        AddEntity(table, "ᒏᒲᓞᓖᓕᒤ", "ᔸ");
        AddEntity(table, "ᒏᒌᒛᒙᒠᒤ", "ᔸ");
        AddEntity(table, "ᒏᒮᒽᒱᒤ", "ᔹ");
        AddEntity(table, "ᒏᒌᒛᒙᒡᒤ", "ᔹ");
        AddEntity(table, "ᒏᒷᓝᓒᓕᓍᓎᒤ", "ᔺ");
        AddEntity(table, "ᒏᒌᒛᒙᒢᒤ", "ᔺ");
        AddEntity(table, "ᒏᒸᓐᓛᓊᓟᓎᒤ", "ᔻ");
        AddEntity(table, "ᒏᒌᒛᒚᒙᒤ", "ᔻ");
        AddEntity(table, "ᒏᒸᓊᓌᓞᓝᓎᒤ", "ᔼ");
        AddEntity(table, "ᒏᒌᒛᒚᒚᒤ", "ᔼ");
        AddEntity(table, "ᒏᒸᓌᓒᓛᓌᒤ", "ᔽ");
        AddEntity(table, "ᒏᒌᒛᒚᒛᒤ", "ᔽ");
        AddEntity(table, "ᒏᒸᓝᓒᓕᓍᓎᒤ", "ᔾ");
        AddEntity(table, "ᒏᒌᒛᒚᒜᒤ", "ᔾ");
        AddEntity(table, "ᒏᒸᓞᓖᓕᒤ", "ᔿ");
        AddEntity(table, "ᒏᒌᒛᒚᒝᒤ", "ᔿ");
        AddEntity(table, "ᒏᓝᓒᓖᓎᓜᒤ", "ᕀ");
        AddEntity(table, "ᒏᒌᒛᒚᒞᒤ", "ᕀ");
        AddEntity(table, "ᒏᒸᓜᓕᓊᓜᓑᒤ", "ᕁ");
        AddEntity(table, "ᒏᒌᒛᒚᒟᒤ", "ᕁ");
        AddEntity(table, "ᒏᒾᓐᓛᓊᓟᓎᒤ", "ᕂ");
        AddEntity(table, "ᒏᒌᒛᒚᒠᒤ", "ᕂ");
        AddEntity(table, "ᒏᒾᓊᓌᓞᓝᓎᒤ", "ᕃ");
        AddEntity(table, "ᒏᒌᒛᒚᒡᒤ", "ᕃ");
        AddEntity(table, "ᒏᒾᓌᓒᓛᓌᒤ", "ᕄ");
        AddEntity(table, "ᒏᒌᒛᒚᒢᒤ", "ᕄ");
        AddEntity(table, "ᒏᒾᓞᓖᓕᒤ", "ᕅ");
        AddEntity(table, "ᒏᒌᒛᒛᒙᒤ", "ᕅ");
        AddEntity(table, "ᒏᓂᓊᓌᓞᓝᓎᒤ", "ᕆ");
        AddEntity(table, "ᒏᒌᒛᒛᒚᒤ", "ᕆ");
        AddEntity(table, "ᒏᒽᒱᒸᒻᒷᒤ", "ᕇ");
        AddEntity(table, "ᒏᒌᒛᒛᒛᒤ", "ᕇ");
        AddEntity(table, "ᒏᓜᓣᓕᓒᓐᒤ", "ᕈ");
        AddEntity(table, "ᒏᒌᒛᒛᒜᒤ", "ᕈ");
        AddEntity(table, "ᒏᓊᓐᓛᓊᓟᓎᒤ", "ᕉ");
        AddEntity(table, "ᒏᒌᒛᒛᒝᒤ", "ᕉ");
        AddEntity(table, "ᒏᓊᓊᓌᓞᓝᓎᒤ", "ᕊ");
        AddEntity(table, "ᒏᒌᒛᒛᒞᒤ", "ᕊ");
        AddEntity(table, "ᒏᓊᓌᓒᓛᓌᒤ", "ᕋ");
        AddEntity(table, "ᒏᒌᒛᒛᒟᒤ", "ᕋ");
        AddEntity(table, "ᒏᓊᓝᓒᓕᓍᓎᒤ", "ᕌ");
        AddEntity(table, "ᒏᒌᒛᒛᒠᒤ", "ᕌ");
        AddEntity(table, "ᒏᓊᓞᓖᓕᒤ", "ᕍ");
        AddEntity(table, "ᒏᒌᒛᒛᒡᒤ", "ᕍ");
        AddEntity(table, "ᒏᓊᓛᓒᓗᓐᒤ", "ᕎ");
        AddEntity(table, "ᒏᒌᒛᒛᒢᒤ", "ᕎ");
        AddEntity(table, "ᒏᓊᓎᓕᓒᓐᒤ", "ᕏ");
        AddEntity(table, "ᒏᒌᒛᒜᒙᒤ", "ᕏ");
        AddEntity(table, "ᒏᓌᓌᓎᓍᓒᓕᒤ", "ᕐ");
        AddEntity(table, "ᒏᒌᒛᒜᒚᒤ", "ᕐ");
        AddEntity(table, "ᒏᓎᓐᓛᓊᓟᓎᒤ", "ᕑ");
        AddEntity(table, "ᒏᒌᒛᒜᒛᒤ", "ᕑ");
        AddEntity(table, "ᒏᓎᓊᓌᓞᓝᓎᒤ", "ᕒ");
        AddEntity(table, "ᒏᒌᒛᒜᒜᒤ", "ᕒ");
        AddEntity(table, "ᒏᓎᓌᓒᓛᓌᒤ", "ᕓ");
        AddEntity(table, "ᒏᒌᒛᒜᒝᒤ", "ᕓ");
        AddEntity(table, "ᒏᓎᓞᓖᓕᒤ", "ᕔ");
        AddEntity(table, "ᒏᒌᒛᒜᒞᒤ", "ᕔ");
        AddEntity(table, "ᒏᓒᓐᓛᓊᓟᓎᒤ", "ᕕ");
        AddEntity(table, "ᒏᒌᒛᒜᒟᒤ", "ᕕ");
        AddEntity(table, "ᒏᓒᓊᓌᓞᓝᓎᒤ", "ᕖ");
        AddEntity(table, "ᒏᒌᒛᒜᒠᒤ", "ᕖ");
        AddEntity(table, "ᒏᓒᓌᓒᓛᓌᒤ", "ᕗ");
        AddEntity(table, "ᒏᒌᒛᒜᒡᒤ", "ᕗ");
        AddEntity(table, "ᒏᓒᓞᓖᓕᒤ", "ᕘ");
        AddEntity(table, "ᒏᒌᒛᒜᒢᒤ", "ᕘ");
        AddEntity(table, "ᒏᓎᓝᓑᒤ", "ᕙ");
        AddEntity(table, "ᒏᒌᒛᒝᒙᒤ", "ᕙ");
        AddEntity(table, "ᒏᓗᓝᓒᓕᓍᓎᒤ", "ᕚ");
        AddEntity(table, "ᒏᒌᒛᒝᒚᒤ", "ᕚ");
        AddEntity(table, "ᒏᓘᓐᓛᓊᓟᓎᒤ", "ᕛ");
        AddEntity(table, "ᒏᒌᒛᒝᒛᒤ", "ᕛ");
        AddEntity(table, "ᒏᓘᓊᓌᓞᓝᓎᒤ", "ᕜ");
        AddEntity(table, "ᒏᒌᒛᒝᒜᒤ", "ᕜ");
        AddEntity(table, "ᒏᓘᓌᓒᓛᓌᒤ", "ᕝ");
        AddEntity(table, "ᒏᒌᒛᒝᒝᒤ", "ᕝ");
        AddEntity(table, "ᒏᓘᓝᓒᓕᓍᓎᒤ", "ᕞ");
        AddEntity(table, "ᒏᒌᒛᒝᒞᒤ", "ᕞ");
        AddEntity(table, "ᒏᓘᓞᓖᓕᒤ", "ᕟ");
        AddEntity(table, "ᒏᒌᒛᒝᒟᒤ", "ᕟ");
        AddEntity(table, "ᒏᓍᓒᓟᓒᓍᓎᒤ", "ᕠ");
        AddEntity(table, "ᒏᒌᒛᒝᒠᒤ", "ᕠ");
        AddEntity(table, "ᒏᓘᓜᓕᓊᓜᓑᒤ", "ᕡ");
        AddEntity(table, "ᒏᒌᒛᒝᒡᒤ", "ᕡ");
        AddEntity(table, "ᒏᓞᓐᓛᓊᓟᓎᒤ", "ᕢ");
        AddEntity(table, "ᒏᒌᒛᒝᒢᒤ", "ᕢ");
        AddEntity(table, "ᒏᓞᓊᓌᓞᓝᓎᒤ", "ᕣ");
        AddEntity(table, "ᒏᒌᒛᒞᒙᒤ", "ᕣ");
        AddEntity(table, "ᒏᓞᓌᓒᓛᓌᒤ", "ᕤ");
        AddEntity(table, "ᒏᒌᒛᒞᒚᒤ", "ᕤ");
        AddEntity(table, "ᒏᓞᓞᓖᓕᒤ", "ᕥ");
        AddEntity(table, "ᒏᒌᒛᒞᒛᒤ", "ᕥ");
        AddEntity(table, "ᒏᓢᓊᓌᓞᓝᓎᒤ", "ᕦ");
        AddEntity(table, "ᒏᒌᒛᒞᒜᒤ", "ᕦ");
        AddEntity(table, "ᒏᓝᓑᓘᓛᓗᒤ", "ᕧ");
        AddEntity(table, "ᒏᒌᒛᒞᒝᒤ", "ᕧ");
        AddEntity(table, "ᒏᓢᓞᓖᓕᒤ", "ᕨ");
        AddEntity(table, "ᒏᒌᒛᒞᒞᒤ", "ᕨ");

        return table;
    }

    /// <summary>
    /// Fallback table for DecodeEntityIgnoreCase, which looks keys up in lower case. Many of its
    /// keys repeat entityTable's, but a value here can differ from the value the same key has
    /// there.
    /// </summary>
    private static Hashtable BuildLowerCaseEntityTable()
    {
        Hashtable table = new Hashtable();

        AddEntity(table, "ᒏᓚᓞᓘᓝᒤ", "ᒋ");
        AddEntity(table, "ᒏᓊᓖᓙᒤ", "ᒏ");
        AddEntity(table, "ᒏᓏᓛᓊᓜᓕᒤ", "ᒘ");
        AddEntity(table, "ᒏᓕᓝᒤ", "ᒥ");
        AddEntity(table, "ᒏᓐᓝᒤ", "ᒧ");
        AddEntity(table, "ᒏᓕᓜᓚᓞᓘᒤ", "㒁");
        AddEntity(table, "ᒏᓛᓜᓚᓞᓘᒤ", "㒂");
        // As in entityTable, only the key is decoded here; the value is stored exactly as written.
        table.Add(StringDecryptor.Decrypt("ᒏᓜᓋᓚᓞᓘᒤ"), "¦");
        AddEntity(table, "ᒏᓕᓍᓚᓞᓘᒤ", "㒅");
        AddEntity(table, "ᒏᓛᓍᓚᓞᓘᒤ", "㒆");
        AddEntity(table, "ᒏᓋᓍᓚᓞᓘᒤ", "㒇");
        AddEntity(table, "ᒏᓍᓊᓐᓐᓎᓛᒤ", "㒉");
        AddEntity(table, "ᒏᓙᓎᓛᓖᓒᓕᒤ", "㒙");
        AddEntity(table, "ᒏᓕᓜᓊᓚᓞᓘᒤ", "㒢");
        AddEntity(table, "ᒏᓛᓜᓊᓚᓞᓘᒤ", "㒣");
        // These nine keys each have their own value in entityTable, but here all nine map to the
        // same encoded value.
        AddEntity(table, "ᒏᓜᓙᓊᓍᓎᓜᒤ", "ᒨ");
        AddEntity(table, "ᒏᓌᓕᓞᓋᓜᒤ", "ᒨ");
        AddEntity(table, "ᒏᓑᓎᓊᓛᓝᓜᒤ", "ᒨ");
        AddEntity(table, "ᒏᓍᓒᓊᓖᓜᒤ", "ᒨ");
        AddEntity(table, "ᒏᓘᓕᓒᓗᓎᒤ", "ᒨ");
        AddEntity(table, "ᒏᓕᓊᓛᓛᒤ", "ᒨ");
        AddEntity(table, "ᒏᓞᓊᓛᓛᒤ", "ᒨ");
        AddEntity(table, "ᒏᓛᓊᓛᓛᒤ", "ᒨ");
        AddEntity(table, "ᒏᓍᓊᓛᓛᒤ", "ᒨ");
        AddEntity(table, "ᒏᓝᓛᓊᓍᓎᒤ", "㖋");
        AddEntity(table, "ᒏᓗᓍᓊᓜᓑᒤ", "㑼");
        AddEntity(table, "ᒏᒌᒚᒞᒙᒤ", "㑼");
        AddEntity(table, "ᒏᓖᓍᓊᓜᓑᒤ", "㑽");
        AddEntity(table, "ᒏᒌᒚᒞᒚᒤ", "㑽");
        AddEntity(table, "ᒏᓗᓋᓜᓙᒤ", "ᒉ");
        AddEntity(table, "ᒏᒌᒚᒟᒙᒤ", "ᒉ");
        AddEntity(table, "ᒏᓒᓎᓡᓌᓕᒤ", "ᔊ");
        AddEntity(table, "ᒏᒌᒚᒟᒚᒤ", "ᔊ");
        AddEntity(table, "ᒏᓌᓎᓗᓝᒤ", "ᔋ");
        AddEntity(table, "ᒏᒌᒚᒟᒛᒤ", "ᔋ");
        AddEntity(table, "ᒏᓙᓘᓞᓗᓍᒤ", "ᔌ");
        AddEntity(table, "ᒏᒌᒚᒟᒜᒤ", "ᔌ");
        AddEntity(table, "ᒏᓌᓞᓛᓛᓎᓗᒤ", "ᔍ");
        AddEntity(table, "ᒏᒌᒚᒟᒝᒤ", "ᔍ");
        AddEntity(table, "ᒏᓢᓎᓗᒤ", "ᔎ");
        AddEntity(table, "ᒏᒌᒚᒟᒞᒤ", "ᔎ");
        AddEntity(table, "ᒏᓋᓛᓟᓋᓊᓛᒤ", "ᔏ");
        AddEntity(table, "ᒏᓋᓛᓔᓋᓊᓛᒤ", "ᔏ");
        AddEntity(table, "ᒏᒌᒚᒟᒟ", "ᔏ");
        AddEntity(table, "ᒏᓜᓎᓌᓝᒤ", "ᔐ");
        AddEntity(table, "ᒏᒌᒚᒟᒠᒤ", "ᔐ");
        AddEntity(table, "ᒏᓞᓖᓕᒤ", "ᔑ");
        AddEntity(table, "ᒏᓍᓒᓎᒤ", "ᔑ");
        AddEntity(table, "ᒏᒌᒚᒟᒡᒤ", "ᔑ");
        AddEntity(table, "ᒏᓌᓘᓙᓢᒤ", "ᔒ");
        AddEntity(table, "ᒏᒌᒚᒟᒢᒤ", "ᔒ");
        AddEntity(table, "ᒏᓘᓛᓍᓏᒤ", "ᔓ");
        AddEntity(table, "ᒏᒌᒚᒠᒙᒤ", "ᔓ");
        AddEntity(table, "ᒏᓕᓊᓚᓞᓘᒤ", "ᔔ");
        AddEntity(table, "ᒏᒌᒚᒠᒚᒤ", "ᔔ");
        AddEntity(table, "ᒏᓗᓘᓝᒤ", "ᔕ");
        AddEntity(table, "ᒏᒌᒚᒠᒛᒤ", "ᔕ");
        AddEntity(table, "ᒏᓜᓑᓢᒤ", "ᔖ");
        AddEntity(table, "ᒏᒌᒚᒠᒜᒤ", "ᔖ");
        AddEntity(table, "ᒏᓛᓎᓐᒤ", "ᔗ");
        AddEntity(table, "ᒏᒌᒚᒠᒝᒤ", "ᔗ");
        // As in entityTable, this value is encoded the same way as the next key, so that key maps
        // to itself and still counts as unresolved.
        AddEntity(table, "ᒏᓖᓊᓌᓛᒤ", "ᒏᓑᓒᓋᓊᓛᒤ");
        AddEntity(table, "ᒏᓑᓒᓋᓊᓛᒤ", "ᒏᓑᓒᓋᓊᓛᒤ");
        AddEntity(table, "ᒏᒌᒚᒠᒞᒤ", "ᒏᓑᓒᓋᓊᓛᒤ");
        AddEntity(table, "ᒏᓍᓎᓐᒤ", "ᔙ");
        AddEntity(table, "ᒏᒌᒚᒠᒟᒤ", "ᔙ");
        AddEntity(table, "ᒏᓙᓕᓞᓜᓖᓗᒤ", "ᔚ");
        AddEntity(table, "ᒏᒌᒚᒠᒠᒤ", "ᔚ");
        AddEntity(table, "ᒏᓜᓞᓙᒛᒤ", "ᔛ");
        AddEntity(table, "ᒏᒌᒚᒠᒡᒤ", "ᔛ");
        AddEntity(table, "ᒏᓜᓞᓙᒜᒤ", "ᔜ");
        AddEntity(table, "ᒏᒌᒚᒠᒢᒤ", "ᔜ");
        AddEntity(table, "ᒏᓊᓌᓞᓝᓎᒤ", "ᔝ");
        AddEntity(table, "ᒏᒌᒚᒡᒙᒤ", "ᔝ");
        AddEntity(table, "ᒏᓖᓒᓌᓛᓘᒤ", "ᔞ");
        AddEntity(table, "ᒏᒌᒚᒡᒚᒤ", "ᔞ");
        AddEntity(table, "ᒏᓙᓊᓛᓊᒤ", "ᔟ");
        AddEntity(table, "ᒏᒌᒚᒡᒛᒤ", "ᔟ");
        AddEntity(table, "ᒏᓖᓒᓍᓍᓘᓝᒤ", "ᔠ");
        AddEntity(table, "ᒏᒌᒚᒡᒜᒤ", "ᔠ");
        AddEntity(table, "ᒏᓌᓎᓍᓒᓕᒤ", "ᔡ");
        AddEntity(table, "ᒏᒌᒚᒡᒝᒤ", "ᔡ");
        AddEntity(table, "ᒏᓜᓞᓙᒚᒤ", "ᔢ");
        AddEntity(table, "ᒏᒌᒚᒡᒞᒤ", "ᔢ");
        AddEntity(table, "ᒏᓘᓛᓍᓖᒤ", "ᔣ");
        AddEntity(table, "ᒏᒌᒚᒡᒟᒤ", "ᔣ");
        AddEntity(table, "ᒏᓛᓊᓚᓞᓘᒤ", "ᔤ");
        AddEntity(table, "ᒏᒌᒚᒡᒠᒤ", "ᔤ");
        AddEntity(table, "ᒏᓏᓛᓊᓌᒚᒝᒤ", "ᔥ");
        AddEntity(table, "ᒏᒌᒚᒡᒡᒤ", "ᔥ");
        AddEntity(table, "ᒏᓏᓛᓊᓌᒚᒛᒤ", "ᔦ");
        AddEntity(table, "ᒏᒌᒚᒡᒢᒤ", "ᔦ");
        AddEntity(table, "ᒏᓏᓛᓊᓌᒜᒝᒤ", "ᔧ");
        AddEntity(table, "ᒏᒌᒚᒢᒙᒤ", "ᔧ");
        AddEntity(table, "ᒏᓒᓚᓞᓎᓜᓝᒤ", "ᔨ");
        AddEntity(table, "ᒏᒌᒚᒢᒚᒤ", "ᔨ");
        AddEntity(table, "ᒏᓊᓐᓛᓊᓟᓎᒤ", "ᔩ");
        AddEntity(table, "ᒏᒌᒚᒢᒛᒤ", "ᔩ");
        AddEntity(table, "ᒏᓊᓊᓌᓞᓝᓎᒤ", "ᔪ");
        AddEntity(table, "ᒏᒌᒚᒢᒜᒤ", "ᔪ");
        AddEntity(table, "ᒏᓊᓌᓒᓛᓌᒤ", "ᔫ");
        AddEntity(table, "ᒏᒌᒚᒢᒝᒤ", "ᔫ");
        AddEntity(table, "ᓊᓝᓒᓕᓍᓎᒤ", "ᔬ");
        AddEntity(table, "ᒏᒌᒚᒢᒞᒤ", "ᔬ");
        AddEntity(table, "ᒏᓊᓞᓖᓕᒤ", "ᔭ");
        AddEntity(table, "ᒏᒌᒚᒢᒟᒤ", "ᔭ");
        AddEntity(table, "ᒏᓊᓛᓒᓗᓐᒤ", "ᔮ");
        AddEntity(table, "ᒏᒌᒚᒢᒠᒤ", "ᔮ");
        AddEntity(table, "ᒏᓊᓎᓕᓒᓐᒤ", "ᔯ");
        AddEntity(table, "ᒏᒌᒚᒢᒡᒤ", "ᔯ");
        AddEntity(table, "ᒏᓌᓌᓎᓍᓒᓕᒤ", "ᔰ");
        AddEntity(table, "ᒏᒌᒚᒢᒢᒤ", "ᔰ");
        AddEntity(table, "ᒏᓎᓐᓛᓊᓟᓎᒤ", "ᔱ");
        AddEntity(table, "ᒏᒌᒛᒙᒙᒤ", "ᔱ");
        AddEntity(table, "ᒏᓎᓊᓌᓞᓝᓎᒤ", "ᔲ");
        AddEntity(table, "ᒏᒌᒛᒙᒚᒤ", "ᔲ");
        AddEntity(table, "ᒏᓎᓌᓒᓛᓌᒤ", "ᔳ");
        AddEntity(table, "ᒏᒌᒛᒙᒛᒤ", "ᔳ");
        AddEntity(table, "ᒏᓎᓞᓖᓕᒤ", "ᔴ");
        AddEntity(table, "ᒏᒌᒛᒙᒜᒤ", "ᔴ");
        AddEntity(table, "ᒏᓒᓐᓛᓊᓟᓎᒤ", "ᔵ");
        AddEntity(table, "ᒏᒌᒛᒙᒝᒤ", "ᔵ");
        AddEntity(table, "ᒏᓒᓊᓌᓞᓝᓎᒤ", "ᔶ");
        AddEntity(table, "ᒏᒌᒛᒙᒞᒤ", "ᔶ");
        AddEntity(table, "ᒏᓒᓌᓒᓛᓌᒤ", "ᔷ");
        AddEntity(table, "ᒏᒌᒛᒙᒟᒤ", "ᔷ");
        AddEntity(table, "ᒏᓒᓞᓖᓕᒤ", "ᔸ");
        AddEntity(table, "ᒏᒌᒛᒙᒠᒤ", "ᔸ");
        AddEntity(table, "ᒏᓎᓝᓑᒤ", "ᔹ");
        AddEntity(table, "ᒏᒌᒛᒙᒡᒤ", "ᔹ");
        AddEntity(table, "ᒏᓗᓝᓒᓕᓍᓎᒤ", "ᔺ");
        AddEntity(table, "ᒏᒌᒛᒙᒢᒤ", "ᔺ");
        AddEntity(table, "ᒏᓘᓐᓛᓊᓟᓎᒤ", "ᔻ");
        AddEntity(table, "ᒏᒌᒛᒚᒙᒤ", "ᔻ");
        AddEntity(table, "ᒏᓘᓊᓌᓞᓝᓎᒤ", "ᔼ");
        AddEntity(table, "ᒏᒌᒛᒚᒚᒤ", "ᔼ");
        AddEntity(table, "ᒏᓘᓌᓒᓛᓌᒤ", "ᔽ");
        AddEntity(table, "ᒏᒌᒛᒚᒛᒤ", "ᔽ");
        AddEntity(table, "ᒏᓘᓝᓒᓕᓍᓎᒤ", "ᔾ");
        AddEntity(table, "ᒏᒌᒛᒚᒜᒤ", "ᔾ");
        AddEntity(table, "ᒏᓘᓞᓖᓕᒤ", "ᔿ");
        AddEntity(table, "ᒏᒌᒛᒚᒝᒤ", "ᔿ");
        AddEntity(table, "ᒏᓝᓒᓖᓎᓜᒤ", "ᕀ");
        AddEntity(table, "ᒏᒌᒛᒚᒞᒤ", "ᕀ");
        AddEntity(table, "ᒏᓘᓜᓕᓊᓜᓑᒤ", "ᕁ");
        AddEntity(table, "ᒏᒌᒛᒚᒟᒤ", "ᕁ");
        AddEntity(table, "ᒏᓞᓐᓛᓊᓟᓎᒤ", "ᕂ");
        AddEntity(table, "ᒏᒌᒛᒚᒠᒤ", "ᕂ");
        AddEntity(table, "ᒏᓞᓊᓌᓞᓝᓎᒤ", "ᕃ");
        AddEntity(table, "ᒏᒌᒛᒚᒡᒤ", "ᕃ");
        AddEntity(table, "ᒏᓞᓌᓒᓛᓌᒤ", "ᕄ");
        AddEntity(table, "ᒏᒌᒛᒚᒢᒤ", "ᕄ");
        AddEntity(table, "ᒏᓞᓞᓖᓕᒤ", "ᕅ");
        AddEntity(table, "ᒏᒌᒛᒛᒙᒤ", "ᕅ");
        AddEntity(table, "ᒏᓢᓊᓌᓞᓝᓎᒤ", "ᕆ");
        AddEntity(table, "ᒏᒌᒛᒛᒚᒤ", "ᕆ");
        AddEntity(table, "ᒏᓝᓑᓘᓛᓗᒤ", "ᕇ");
        AddEntity(table, "ᒏᒌᒛᒛᒛᒤ", "ᕇ");
        AddEntity(table, "ᒏᓜᓣᓕᓒᓐᒤ", "ᕈ");
        AddEntity(table, "ᒏᒌᒛᒛᒜᒤ", "ᕈ");
        // This table has fewer entries than entityTable. A reference found in neither table falls
        // back to the parsed numeric code in DecodeEntity, or is returned unchanged when there is
        // none.
        AddEntity(table, "ᒏᓍᓒᓟᓒᓍᓎᒤ", "ᕠ");
        AddEntity(table, "ᒏᒌᒛᒝᒠᒤ", "ᕠ");
        AddEntity(table, "ᒏᓢᓞᓖᓕᒤ", "ᕨ");
        AddEntity(table, "ᒏᒌᒛᒞᒞᒤ", "ᕨ");

        return table;
    }
}
