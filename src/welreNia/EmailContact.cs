/*
 * Holds one contact's display name and email address as plain strings.
 */
namespace welreNia
{
    public class EmailContact
    {
        public string Name { get; set; }
        public string Email { get; set; }
    }
}
