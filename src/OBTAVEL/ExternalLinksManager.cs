/*
 * Keeps the linked views: linking a view shows it, deleting the link drops it (the view hides
 * itself as it needs).
 */
using System.Collections.Generic;

namespace OBTAVEL {
	public static class ExternalLinksManager {
		static readonly List<IExternalLinkView> links = new List<IExternalLinkView>();

		public static void AddLink(IExternalLinkView view) {
			if (!links.Contains(view)) { links.Add(view); }
			view.Show(true);
		}

		public static void DeleteLink(IExternalLinkView view) {
			links.Remove(view);
		}
	}
}
