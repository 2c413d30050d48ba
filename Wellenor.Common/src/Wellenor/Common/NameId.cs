/*
 * Pairs an integer Id with a Name; ToString returns only Name.
 */
namespace Wellenor.Common
{
	public class NameId
	{
		public int Id;
		public string Name;

		public NameId(int id, string name)
		{
			this.Id = id;
			this.Name = name;
		}

		public override string ToString()
		{
			return this.Name;
		}
	}
}
