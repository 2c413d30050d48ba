using System;

namespace zaltaNia.DvrmsToolbox
{
    /// <summary>
    /// A controller scene as a mapping keeps it: its name and id.
    /// </summary>
    [Serializable]
    public class SavedScene
    {
        public SavedScene()
        {
        }

        public SavedScene(string name, int id)
        {
            this.Name = name;
            this.Id = id;
        }

        public string Name { get; set; }

        public int Id { get; set; }

        public override string ToString()
        {
            return this.Name;
        }
    }
}
