/*
 * Holds the server address, port, channel and auth info used to join. Clone makes an independent
 * copy, which the client keeps while it connects.
 */
using System;

namespace BackEnd.Chat
{
    public class ChatClientJoinArgs : ICloneable
    {
        public string ServerAddress { get; set; }
        public ushort ServerPort { get; set; }
        public ChannelType ChannelType { get; set; }
        public string ChannelUUID { get; set; }
        public AuthClientInfo AuthInfo = new AuthClientInfo();

        /// <summary>
        /// Copies the strings and clones AuthInfo. string.Copy throws on null, so ServerAddress and
        /// ChannelUUID must be set before cloning.
        /// </summary>
        public object Clone()
        {
            return new ChatClientJoinArgs()
            {
                ServerAddress = string.Copy(ServerAddress),
                ServerPort = ServerPort,
                ChannelType = ChannelType,
                ChannelUUID = string.Copy(ChannelUUID),
                AuthInfo = AuthInfo.Clone() as AuthClientInfo
            };
        }
    }
}
