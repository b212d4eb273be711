/*
 * Reads a song's ID, name, artist and buy link from XML attributes; missing ones are null.
 */
using System.Xml;

public class Song
{
	public string ID, SongName, ArtistName, BuyLink;

	public Song(XmlNode node)
	{
		ID = CampaignManager.Attr(node, "ID");
		SongName = CampaignManager.Attr(node, "SongName");
		ArtistName = CampaignManager.Attr(node, "ArtistName");
		BuyLink = CampaignManager.Attr(node, "BuyLink");
	}
}
