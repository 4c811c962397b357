// Stand-in for the client of the character-sharing server that the import dialog names, which can't be
// had here. Its characters come from a local file named by the environment setting
// ZALLETIX_CHARACTER_FILE: one character a line, as name, level and profile separated by tabs.
// Without the setting or the file there are no characters.
using System;
using System.Collections.Generic;
using System.IO;

namespace Zalletix.Services.Character
{
    public class CharacterService
    {
        public const string FileSetting = "ZALLETIX_CHARACTER_FILE";

        public Character[] FindCharacters()
        {
            List<Character> characters = new List<Character>();
            string file = Environment.GetEnvironmentVariable(FileSetting);
            if (string.IsNullOrEmpty(file) || !File.Exists(file))
                return characters.ToArray();
            foreach (string line in File.ReadAllLines(file))
            {
                if (line.Trim().Length == 0)
                    continue;
                string[] fields = line.Split('\t');
                characters.Add(new Character(fields[0],
                    fields.Length > 1 ? int.Parse(fields[1]) : 1,
                    fields.Length > 2 ? fields[2] : ""));
            }
            return characters.ToArray();
        }
    }

    /// <summary>
    /// A character as the sharing service describes it.
    /// </summary>
    public class Character
    {
        private readonly string name;
        private readonly int level;
        private readonly string profile;

        public Character(string name, int level, string profile)
        {
            this.name = name;
            this.level = level;
            this.profile = profile;
        }

        public void AssignToModel(Zalletix.Model.Casts.Character character)
        {
            character.Name = name;
            character.Level = level;
            character.Profile = profile;
        }

        public override string ToString()
        {
            return name;
        }
    }
}
