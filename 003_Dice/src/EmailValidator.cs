/*
 * Checks a string against one regular expression for email addresses.
 */
using System.Text.RegularExpressions;

public static class EmailValidator
{
    private const string _validEmailPattern = @"^[\w!#$%&'*+\-/=?\^_`{|}~]+(\.[\w!#$%&'*+\-/=?\^_`{|}~]+)*@((([\-\w]+\.)+[a-zA-Z]{2,4})|(([0-9]{1,3}\.){3}[0-9]{1,3}))$";

    public static bool IsEmailValid(string email)
    {
        // Regex.IsMatch throws ArgumentNullException for a null email.
        return Regex.IsMatch(email, _validEmailPattern);
    }
}
