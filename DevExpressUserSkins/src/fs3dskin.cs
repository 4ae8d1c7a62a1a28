// ReSharper disable once CheckNamespace
namespace DevExpress.UserSkins {
	public class fs3dskin {
		public fs3dskin() { }
		/// <summary>
		/// Returns a fresh array on every call; the second entry ends with a dot.
		/// </summary>
		public string[] SkinInfo1 { get { return new string[] { "fs3dskin",
				"fs3dskin." }; } }
	}
}
