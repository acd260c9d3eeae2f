/*
 * Platform sharing actions: invite sharing, opening a URL, composing an email, and sharing text
 * inline or as a file.
 */
namespace RenvaRex.Core.Services;
public interface ISharingPlugin
{
    void InviteFriendsShare(string title, string messages, bool forceShowAllOptions = false);
    void OpenUrlAction(string url);
    void SendAnEmail(string to, string subject = "", string body = "");
    void ShareText(string text);
    void ShareTextAsFile(string fileName, string text, string mimetype);
}
