// Stand-in for MSXML's document interface (IXMLDOMDocument), which the Musicmatch library's
// mocks give back as the XML form of tracks and playlists: its text only.
public interface IXMLDOMDocument
{
	string xml { get; }
}
