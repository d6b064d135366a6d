namespace SharpBits.Base
{
    /// <summary>
    /// This is a plain value holder. Nothing here checks the scheme, target, user name or password,
    /// and until they are set they keep their defaults: enum zero and null strings.
    /// </summary>
    public class BitsCredentials
    {
        #region Constructors

        public BitsCredentials()
        {
        }

        #endregion

        #region Properties.

        private AuthenticationScheme authenticationScheme;
        /// <summary>
        /// Gets or sets the authentication scheme to use for user credentials.
        /// </summary>
        public AuthenticationScheme AuthenticationScheme
        {
            get { return authenticationScheme; }
            set { authenticationScheme = value; }
        }

        private AuthenticationTarget authenticationTarget;
        public AuthenticationTarget AuthenticationTarget
        {
            get { return authenticationTarget; }
            set { authenticationTarget = value; }
        }

        private string userName;
        /// <summary>
        /// Gets or sets the username component of the credentials.
        /// </summary>
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        /// <summary>
        /// The password is kept as an ordinary string for as long as this object lives.
        /// </summary>
        private string password;
        /// <summary>
        /// Gets or sets the password component of the credentials.
        /// </summary>
        public string Password
        {
            get { return password; }
            set { password = value; }
        }
    
        #endregion
    }
}
