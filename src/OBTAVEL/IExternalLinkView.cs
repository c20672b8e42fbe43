/*
 * A view that ExternalLinksManager shows while it is linked.
 */
namespace OBTAVEL {
	public interface IExternalLinkView {
		bool IsStatic { get; }

		void Show(bool show);
	}
}
