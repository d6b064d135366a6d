/*
 * Sends and receives typed messages over a TCP socket, with optional TLS and optional AES
 * encryption of each message. Connect begins an asynchronous connect. On completion it either
 * wraps the socket in a plain stream or in an SslStream that authenticates as a client, then
 * raises Connected, which can also start the read loop. Incoming bytes collect in a MemoryStream
 * that ParseBuffer cuts into frames: a 4-byte length prefix, then a 2-byte id and a body, each
 * passed to the handler registered for that id. Outgoing messages are queued, and one write is in
 * flight at a time. Shared state is guarded by lock(this), and event handlers are captured inside
 * the lock but invoked outside it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Authentication;
using System.IO;
using System.Security.Cryptography;

namespace PeldeFen
{
  /// <summary>
  /// Each begin/end pair follows one pattern: a synchronous completion is handled by the caller of
  /// Begin*, and an asynchronous one by the matching *AsyncCallback wrapper, so no completion is
  /// processed twice.
  /// </summary>
  public class MessageSession : IMessageSession
  {
    /// <summary>
    /// Width of the length prefix in bytes; ParseBuffer and _SendNextMessageInQueue branch on 4, 2
    /// or 1 and throw on any other value.
    /// </summary>
    private static int _MESSAGE_HEADER_SIZE = 4;

    /// <summary>
    /// Width of the id written before each body; these bytes are counted inside the length prefix.
    /// </summary>
    private static int _MESSAGE_ID_SIZE = 2;

    /// <summary>
    /// Size of the pooled read buffer; each BeginRead returns at most this many bytes.
    /// </summary>
    private const int _READ_BUFFER_SIZE = 1024;

    /// <summary>
    /// Bounds incoming bodies in ParseBuffer and sizes the scratch array that outgoing messages are
    /// serialized into.
    /// </summary>
    public int MaximumMessageSizeInBytes
    {
      set
      {
        _maximumMessageSizeInBytes = value;
      }

      get
      {
        return _maximumMessageSizeInBytes;
      }
    }

    public IPEndPoint RemoteEndPoint
    {
      get
      {
        return (IPEndPoint)_socket.RemoteEndPoint;
      }
    }

    public IPEndPoint LocalEndPoint
    {
      get
      {
        return (IPEndPoint)_socket.LocalEndPoint;
      }
    }

    /// <summary>
    /// Only the first call takes effect; while AES is on, later calls keep the existing key and IV.
    /// Once set, ParseBuffer decrypts every incoming frame body and _SendNextMessageInQueue
    /// encrypts every outgoing id and body.
    /// </summary>
    public void InitializeAes(byte[] iv, byte[] sessionKey)
    {
      lock (this)
      {
        if (_aesObj == null)
        {
          _aesObj = new Aes256(iv, sessionKey);
        }
      }
    }

    /// <summary>
    /// Disposing and clearing the field makes IsAesTurnedOn report false, so frames are sent and
    /// parsed unencrypted again.
    /// </summary>
    public void TurnOffAes()
    {
      lock (this)
      {
        _aesObj.Dispose();
        _aesObj = null;
      }
    }

    public bool IsAesTurnedOn()
    {
      lock (this)
      {
        return _aesObj != null;
      }
    }

    /// <summary>
    /// Keyed by message.Id, and Dictionary.Add throws ArgumentException for an id already
    /// registered. The registered instance's Read method parses every incoming body with that id.
    /// </summary>
    public void RegisterMessageHandler(IMessage message, MessageHandler handler)
    {
      lock (this)
      {
        _messageHandlers.Add(
            message.Id,
            new MessageHandlerData(message, handler, false));
      }
    }
    
    /// <summary>
    /// The socket may already be connected, such as one from Accept, or unconnected and later
    /// passed through Connect. For a connected socket the stream is built here and the Disconnected
    /// event is armed.
    /// </summary>
    public MessageSession(Socket socket, MultisizeBufferPool bufferPool)
    {
      if (socket == null)
      {
        throw new ArgumentNullException("socket");
      }

      if (bufferPool == null)
      {
        throw new ArgumentNullException("bufferPool");
      }

      _bufferPool = bufferPool;

      _socket = socket;
      if (_socket.Connected)
      {
        _getDisconnectedEventCalled = false;
        // Passing true makes the stream own the socket, so closing the stream also closes the
        // socket.
        _networkStream = new NetworkStream(_socket, true);
      }
      // Lingering is disabled, so a close does not wait for unsent data to drain.
      _socket.LingerState = new LingerOption(false, 0);

      _accumulationBuffer = new MemoryStream();
    }

    // Declare the connected event
    public event EventHandler Connected;
    // Declare the ConnectFailed event
    public event EventHandler<ConnectFailedEventArgs> ConnectFailed;
    public class ConnectFailedEventArgs : System.EventArgs
    {
      private Exception _exception;
      public Exception Exception
      {
        get
        {
          return _exception;
        }
      }
      public ConnectFailedEventArgs(Exception exception)
      {
          _exception = exception;
      }
    }

    // Declare the Disconnected event
    public event EventHandler Disconnected;
    /// <summary>
    /// Hands out the Disconnected delegate once per connection. The flag is reset to false on each
    /// successful connect, so when both the read and write paths fail, only the first
    /// InternalClose(true) raises the event.
    /// </summary>
    private EventHandler _GetDisconnectedEvent()
    {
      if (_getDisconnectedEventCalled == false)
      {
        _getDisconnectedEventCalled = true;

        lock (this)
        {
          return Disconnected;
        }
      }

      return null;
    }

    /// <summary>
    /// Grows a pooled buffer and never shrinks it. For example, a 1024-byte write buffer and an
    /// 1100-byte frame: a buffer for 1100 bytes is grabbed, the old contents are copied into it,
    /// and the old one goes back to the pool.
    /// </summary>
    private void _ResizeBuffer(ref byte[] buffer, int newSize)
    {
      if (buffer == null)
      {
        buffer = _bufferPool.GrabBuffer(newSize);
      }
      else
      {
        if (buffer.Length < newSize)
        {
          byte[] newBuffer = _bufferPool.GrabBuffer(newSize);
          buffer.CopyTo(newBuffer, 0);
          _bufferPool.ReplaceBuffer(buffer);
          buffer = newBuffer;
        }
      }
    }

    /// <summary>
    /// Subscribed to Connected when startMessageFlowOnConnect is true, so reading begins as soon as
    /// the stream is ready.
    /// </summary>
    private void MessageSession_Connected(object sender, EventArgs e)
    {
      StartMessageFlow();
    }

    public void Connect(
      string host,
      int port,
      SslProtocols securityProtocol,
      string targetHostname)
    {
      Connect(host, port, securityProtocol, targetHostname, true);
    }

    /// <summary>
    /// Protocol and hostname are stored for the completion callbacks. startMessageFlowOnConnect
    /// travels as AsyncState, through the TCP connect and the TLS handshake, to where Connected is
    /// raised.
    /// </summary>
    public void Connect(
      string host,
      int port,
      SslProtocols securityProtocol,
      string targetHostname,
      bool startMessageFlowOnConnect)
    {
      IAsyncResult tcpConnectAsyncResult = null;

      lock (this)
      {
        _securityProtocol = securityProtocol;
        _targetHostname = targetHostname;

        tcpConnectAsyncResult = _socket.BeginConnect(
          host,
          port,
          _ConnectAsyncCallback,
          startMessageFlowOnConnect);
      }

      // A synchronous completion is finished here on the calling thread, after the lock is
      // released.
      if (tcpConnectAsyncResult.CompletedSynchronously == true)
      {
        _ConnectCallback(tcpConnectAsyncResult);
      }
    }

    private void _ConnectAsyncCallback(IAsyncResult asyncResult)
    {
      if (asyncResult.CompletedSynchronously == false)
      {
        _ConnectCallback(asyncResult);
      }
    }

    /// <summary>
    /// Finishes the TCP connect. With SslProtocols.None it creates the stream and raises Connected
    /// at once. Otherwise it wraps the socket in an SslStream and starts client authentication, and
    /// Connected is raised later by _AuthenticateAsClientCallback.
    /// </summary>
    private void _ConnectCallback(IAsyncResult asyncResult)
    {
      EventHandler connectedEventHandler = null;
      EventHandler<ConnectFailedEventArgs> connectFailedEventHandler = null;
      Exception exception = null;
      IAsyncResult authenticateAsyncResult = null;

      lock (this)
      {
        try
        {
          if (_socket != null)
          {
            _socket.EndConnect(asyncResult);

            if (_securityProtocol == SslProtocols.None)
            {
              _networkStream = new NetworkStream(_socket, true);
              if ((bool)asyncResult.AsyncState)
              {
                Connected += new EventHandler(MessageSession_Connected);
              }
              _getDisconnectedEventCalled = false;
              connectedEventHandler = Connected;
            }
            else
            {
              SslStream sslStream = new SslStream(
                new NetworkStream(_socket, true),
                false,
                new RemoteCertificateValidationCallback(RemoteCertificateValidationHandler));
              _networkStream = sslStream;
              authenticateAsyncResult = sslStream.BeginAuthenticateAsClient(
                _targetHostname,
                null,
                _securityProtocol,
                false,
                _AuthenticateAsClientAsyncCallback,
                asyncResult.AsyncState);
            }
          }
        }
        catch (Exception e)
        {
          connectFailedEventHandler = ConnectFailed;
          exception = e;
        }
      }

      // Handlers run after the lock is released, so code subscribed to Connected or ConnectFailed
      // does not hold the session lock.
      try
      {
        if (connectedEventHandler != null)
        {
          connectedEventHandler(this, EventArgs.Empty);
        }

        if (connectFailedEventHandler != null)
        {
          connectFailedEventHandler(this, new ConnectFailedEventArgs(exception));
        }

        // Only a synchronous handshake completion is finished here; an asynchronous one arrives
        // through _AuthenticateAsClientAsyncCallback.
        if (authenticateAsyncResult != null &&
            authenticateAsyncResult.CompletedSynchronously)
        {
          _AuthenticateAsClientCallback(authenticateAsyncResult);
        }
      }
      finally
      {
        // The finally block closes the session after a failure, even when a ConnectFailed handler
        // throws.
        if (exception != null)
        {
          Close();
        }
      }
    }

    private void _AuthenticateAsClientAsyncCallback(IAsyncResult asyncResult)
    {
      if (asyncResult.CompletedSynchronously == false)
      {
        _AuthenticateAsClientCallback(asyncResult);
      }
    }

    /// <summary>
    /// Completes the TLS handshake. It then follows _ConnectCallback's pattern: Connected is raised
    /// on success, or ConnectFailed on failure, followed by Close.
    /// </summary>
    private void _AuthenticateAsClientCallback(IAsyncResult asyncResult)
    {
      EventHandler connectedEventHandler = null;
      EventHandler<ConnectFailedEventArgs> connectFailedEventHandler = null;
      Exception exception = null;

      lock (this)
      {
        try
        {
          if (_networkStream != null)
          {
            ((SslStream)_networkStream).EndAuthenticateAsClient(asyncResult);
            if ((bool)asyncResult.AsyncState)
            {
              Connected += new EventHandler(MessageSession_Connected);
            }
            _getDisconnectedEventCalled = false;
            connectedEventHandler = Connected;
          }
        }
        catch (Exception e)
        {
          connectFailedEventHandler = ConnectFailed;
          exception = e;
        }
      }

      try
      {
        if (connectedEventHandler != null)
        {
          connectedEventHandler(this, EventArgs.Empty);
        }

        if (connectFailedEventHandler != null)
        {
          connectFailedEventHandler(this, new ConnectFailedEventArgs(exception));
        }
      }
      finally
      {
        if (exception != null)
        {
          Close();
        }
      }
    }

    /// <summary>
    /// A server certificate is accepted only with no policy errors. Returning false makes
    /// EndAuthenticateAsClient throw, which raises ConnectFailed.
    /// </summary>
    protected bool RemoteCertificateValidationHandler(
        object sender,
        X509Certificate certificate,
        X509Chain chain,
        SslPolicyErrors sslPolicyErrors)
    {
      if (sslPolicyErrors == SslPolicyErrors.None)
      {
        return true;
      }

      return false;
    }

    public void Close()
    {
      Close(false);
    }

    /// <summary>
    /// With waitUntilLastWriteIsFinished and queued messages, it only sets a flag, and
    /// _MessageWriteCallback closes once the queue drains. Otherwise it closes immediately. Neither
    /// path raises Disconnected.
    /// </summary>
    public void Close(bool waitUntilLastWriteIsFinished)
    {
      lock (this)
      {
        if (waitUntilLastWriteIsFinished && _networkStream != null)
        {
          _closeAfterLastWrite = true;

          if (_sendMessageQueue.Count <= 0)
          {
            InternalClose(false);
          }
        }
        else
        {
          InternalClose(false);
        }
      }
    }
    /// <summary>
    /// Both directions are shut down while the socket is still connected, then the stream, which
    /// owns the socket, is closed. Disconnected is raised only when the read path asks for it, and
    /// at most once, through _GetDisconnectedEvent.
    /// </summary>
    private void InternalClose(bool fireDisconnectedEvent)
    {
      EventHandler disconnectedEventHandler = null;

      lock (this)
      {
        if (_networkStream != null)
        {
          if (_socket.Connected)
          {
            _socket.Shutdown(SocketShutdown.Both);
          }
          _networkStream.Close();
        }

        if (fireDisconnectedEvent)
        {
          disconnectedEventHandler = _GetDisconnectedEvent();
        }
      }

      if (disconnectedEventHandler != null)
      {
        disconnectedEventHandler(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Ensures the read buffer exists and issues the first read. A failure closes the session and
    /// raises Disconnected.
    /// </summary>
    public void StartMessageFlow()
    {
      try
      {
        IAsyncResult readAsyncResult = null;

        lock (this)
        {
          if (_socket != null)
          {
            _ResizeBuffer(ref _readBuffer, _READ_BUFFER_SIZE);
            readAsyncResult = BeginRead();
          }
        }

        if (readAsyncResult != null && readAsyncResult.CompletedSynchronously)
        {
          _ReadCallback(readAsyncResult);
        }
      }
      catch (Exception)
      {
        InternalClose(true);
      }
    }
    private void _ReadAsyncCallback(IAsyncResult asyncResult)
    {
      if (asyncResult.CompletedSynchronously == false)
      {
        _ReadCallback(asyncResult);
      }
    }
    /// <summary>
    /// Zero bytes means the remote side closed. Otherwise the bytes are appended, complete frames
    /// are parsed, and the next read is issued. Any exception, including ParseBuffer's size checks
    /// and exceptions from message handlers, ends in InternalClose(true).
    /// </summary>
    private void _ReadCallback(IAsyncResult asyncResult)
    {
      bool doClose = false;

      try
      {
        IAsyncResult readAsyncResult = null;

        lock (this)
        {
          int totalBytesRead = _networkStream.EndRead(asyncResult);
          if (totalBytesRead == 0)
          {
            doClose = true;
          }
          else
          {
            _accumulationBuffer.Write(_readBuffer, 0, totalBytesRead);
          }
        }

        if (!doClose)
        {
          // Passed by ref because stripping parsed bytes can replace the MemoryStream.
          ParseBuffer(ref _accumulationBuffer);
          lock (this)
          {
            readAsyncResult = BeginRead();
          }
        }

        if (readAsyncResult != null && readAsyncResult.CompletedSynchronously)
        {
          _ReadCallback(readAsyncResult);
        }
      }
      catch (Exception)
      {
        doClose = true;
      }

      if (doClose)
      {
        InternalClose(true);
      }
    }

    /// <summary>
    /// Example with 4-byte prefix 6: the frame needs 10 bytes. With 8 bytes buffered, 4 &lt; 6, so
    /// the loop breaks and waits for more data. With 10 or more, the id is read at offset 4 and the
    /// body from offset 6. Then 10 bytes are stripped, and the loop continues on any remainder.
    /// </summary>
    private void ParseBuffer(ref MemoryStream parseBuffer)
    {
      // More bytes than the prefix must be buffered before a frame is examined.
      while (parseBuffer.Length > _MESSAGE_HEADER_SIZE)
      {
        int messageSize = 0;
        int bytesTaken = 0;
        // GetBuffer exposes the backing array, and frame data always starts at index 0 because
        // stripping rebuilds the stream from its first unparsed byte.
        byte[] data = parseBuffer.GetBuffer();

        if (_MESSAGE_HEADER_SIZE == 4)
        {
          messageSize = BitConverter.ToInt32(data, 0);
        }
        else if (_MESSAGE_HEADER_SIZE == 2)
        {
          messageSize = BitConverter.ToInt16(data, 0);
        }
        else if (_MESSAGE_HEADER_SIZE == 1)
        {
          messageSize = data[0];
        }
        else
        {
          Close();
          throw new Exception("_MESSAGE_HEADER_SIZE is invalid.");
        }

        if (messageSize < 0)
        {
          throw new Exception("messageSize < 0!");
        }

        bytesTaken += _MESSAGE_HEADER_SIZE;

        // Validate
        if (messageSize - _MESSAGE_ID_SIZE > _maximumMessageSizeInBytes)
        {
          Close();

          throw new Exception(
            "Incoming message size is greater than "
            + "MaximumMessageSizeInBytes property.");
        }

        // If the first 4 bytes is not few or equal to the rest of the stream length
        // than we need to wait until it is fewer or equal based on the first 4 bytes
        long workingStreamLength = parseBuffer.Length - _MESSAGE_HEADER_SIZE;

        if (workingStreamLength < messageSize)
        {
          break;
        }

        // Decrypt if AES is turned on
        ArraySegment<byte> cipherMessage;
        // The bytes after the prefix are ciphertext. The decrypted array begins with the id, so
        // bytesTaken restarts at 0 for reading from it.
        if (IsAesTurnedOn() == true)
        {
          cipherMessage = new ArraySegment<byte>(
            data,
            _MESSAGE_HEADER_SIZE,
            messageSize);
          data = _aesObj.Decrypt(cipherMessage);
          bytesTaken = 0;
        }

        int messageId = 0;
        if (_MESSAGE_ID_SIZE == 4)
        {
          messageId = BitConverter.ToInt32(data, bytesTaken);
        }
        else if (_MESSAGE_ID_SIZE == 2)
        {
          messageId = BitConverter.ToInt16(data, bytesTaken);
        }
        else if (_MESSAGE_ID_SIZE == 1)
        {
          messageId = data[bytesTaken];
        }
        else
        {
          Close();
          throw new Exception("_MESSAGE_ID_SIZE is invalid.");
        }
        bytesTaken += _MESSAGE_ID_SIZE;

        MessageHandlerData messageHandlerData = null;

        // Frames whose id has no handler are skipped but still stripped below. Read advances
        // bytesTaken past the body it consumes.
        if (_messageHandlers.TryGetValue(messageId, out messageHandlerData))
        {
          IMessage messageObject = messageHandlerData.Message.Read(
            data,
            ref bytesTaken);

          messageHandlerData.MessageHandler(this, messageObject);
        }

        // When encrypted, messageSize is the ciphertext length, matching what the sender put in
        // the prefix.
        int bytesToTakeFromStream = messageSize + _MESSAGE_HEADER_SIZE;

        // Strip messageSize+4 from parseBuffer as that is the amount
        // we just parsed.
        StripFromBeginningOfStream(ref parseBuffer, bytesToTakeFromStream);
      }
    }

    /// <summary>
    /// Removes the first length bytes. If everything was consumed, the same stream is emptied and
    /// rewound. Otherwise the rest is copied into a new stream left positioned at its end, so the
    /// next Write appends. For example, 15 buffered bytes with length 10 leave a new 5-byte stream.
    /// </summary>
    private static void StripFromBeginningOfStream(
        ref MemoryStream stream,
        int length)
    {
      if (length > stream.Length)
      {
        throw new ArgumentException(
          "Attempting to strip too much data from stream",
          "length");
      }

      if (length == stream.Length)
      {
        stream.SetLength(0);
        stream.Seek(0, SeekOrigin.Begin);

        return;
      }

      MemoryStream stripped = stream;
      stream = new MemoryStream();
      stream.Write(
        stripped.GetBuffer(),
        length,
        (int)stripped.Length - length);
    }

    /// <summary>
    /// Fills the whole read buffer; no AsyncState is needed by the read callbacks.
    /// </summary>
    private IAsyncResult BeginRead()
    {
      return _networkStream.BeginRead(
        _readBuffer,
        0,
        _readBuffer.Length,
        _ReadAsyncCallback,
        null);
    }

    /// <summary>
    /// A write is started only when this is the sole queued message. A longer queue means a write
    /// is already in flight, and its completion sends the next message. An exception clears the
    /// queue and is not rethrown.
    /// </summary>
    public void SendMessage(IMessage message)
    {
      try
      {
        IAsyncResult writeAsyncResult = null;

        lock (this)
        {
          _sendMessageQueue.Enqueue(message);
          if (_sendMessageQueue.Count == 1)
          {
            writeAsyncResult = _SendNextMessageInQueue();
          }
        }

        if (writeAsyncResult != null)
        {
          if (writeAsyncResult.CompletedSynchronously)
          {
            _MessageWriteCallback(writeAsyncResult);
          }
        }
      }
      catch (Exception)
      {
        lock (this)
        {
          _sendMessageQueue.Clear();
        }
      }
    }

    /// <summary>
    /// Peeks rather than dequeues; the message leaves the queue only after its write completes.
    /// Both callers hold the session lock. Frame layout is prefix, id, body. For example, a 5-byte
    /// body gives messageDataLength 7 and 11 bytes written.
    /// </summary>
    private IAsyncResult _SendNextMessageInQueue()
    {
      IMessage message = _sendMessageQueue.Peek();

      byte[] messageId = null;

      // message.Write serializes into this scratch array and reports the length it wrote through
      // the ref argument.
      byte[] messageData = new byte[_maximumMessageSizeInBytes];

      if (_MESSAGE_ID_SIZE == 4)
      {
        messageId = BitConverter.GetBytes(message.Id);
      }
      else if (_MESSAGE_ID_SIZE == 2)
      {
        messageId = BitConverter.GetBytes((short)message.Id);
      }
      else if (_MESSAGE_ID_SIZE == 1)
      {
        messageId = new byte[1];
        messageId[0] = (byte)message.Id;
      }
      else
      {
        throw new Exception("_MESSAGE_ID_SIZE is invalid.");
      }

      int messageDataLength = 0;
      message.Write(messageData, ref messageDataLength);

      byte[] tmpMessageData = new byte[messageDataLength + _MESSAGE_ID_SIZE];

      messageId.CopyTo(tmpMessageData, 0);
      for (int i = 0; i < messageDataLength; i++)
      {
        tmpMessageData[i + _MESSAGE_ID_SIZE] = messageData[i];
      }
      messageDataLength += _MESSAGE_ID_SIZE;

      // CBC with PKCS7 pads to the next 16-byte multiple, so 7 bytes of id and body become 16
      // bytes of ciphertext, and the prefix then carries 16.
      if (IsAesTurnedOn() == true)
      {
        byte[] encryptedMessageData;
        encryptedMessageData = _aesObj.Encrypt(tmpMessageData);
        tmpMessageData = new byte[encryptedMessageData.Length];

        messageDataLength = encryptedMessageData.Length;
        encryptedMessageData.CopyTo(tmpMessageData, 0);
      }

      int bytesLeftToTake = _MESSAGE_HEADER_SIZE + messageDataLength;

      // The write buffer is kept between messages and grows to fit the largest frame sent.
      _ResizeBuffer(ref _writeBuffer, bytesLeftToTake);

      int bytesTaken = 0;

      byte[] messageSize = null;
      if (_MESSAGE_HEADER_SIZE == 4)
      {
        messageSize = BitConverter.GetBytes(messageDataLength);
      }
      else if (_MESSAGE_HEADER_SIZE == 2)
      {
        messageSize = BitConverter.GetBytes((short)messageDataLength);
      }
      else if (_MESSAGE_HEADER_SIZE == 1)
      {
        messageSize = new byte[1];
        messageSize[0] = (byte)messageDataLength;
      }
      else
      {
        throw new Exception("_MESSAGE_HEADER_SIZE is invalid.");
      }

      messageSize.CopyTo(_writeBuffer, bytesTaken);
      bytesTaken += messageSize.Length;

      Array.Copy(
        tmpMessageData,
        0,
        _writeBuffer,
        bytesTaken,
        messageDataLength);
      bytesTaken += messageDataLength;

      // Only bytesTaken bytes are written, since the pooled buffer can be longer than the frame.
      return _networkStream.BeginWrite(
        _writeBuffer,
        0,
        bytesTaken,
        _MessageWriteAsyncCallback,
        null);
    }
    private void _MessageWriteAsyncCallback(IAsyncResult asyncResult)
    {
      if (asyncResult.CompletedSynchronously == false)
      {
        _MessageWriteCallback(asyncResult);
      }
    }
    /// <summary>
    /// Ends the write, dequeues the sent message and starts the next one. If the queue is empty and
    /// Close(true) had been requested, it closes now. A write failure clears the queue and closes
    /// without raising Disconnected.
    /// </summary>
    private void _MessageWriteCallback(IAsyncResult asyncResult)
    {
      bool doClose = false;

      try
      {
        IAsyncResult writeAsyncResult = null;

        lock (this)
        {
          try
          {
            _networkStream.EndWrite(asyncResult);
            _sendMessageQueue.Dequeue();

            if (_sendMessageQueue.Count > 0)
            {
              writeAsyncResult = _SendNextMessageInQueue();
            }
            else
            {
              if (_closeAfterLastWrite)
              {
                doClose = true;
              }
            }
          }
          catch (Exception)
          {
            _sendMessageQueue.Clear();
            throw;
          }
        }

        if (writeAsyncResult != null)
        {
          if (writeAsyncResult.CompletedSynchronously)
          {
            _MessageWriteCallback(writeAsyncResult);
          }
        }
      }
      catch (Exception)
      {
        doClose = true;
      }

      if (doClose)
      {
        InternalClose(false);
      }
    }

    public bool IsConnected
    {
      get
      {
        lock (this)
        {
          return _socket != null && _socket.Connected;
        }
      }
    }
    /// <summary>
    /// Default limit on an incoming body, counted without the id bytes.
    /// </summary>
    private int _maximumMessageSizeInBytes = 32;
    private Queue<IMessage> _sendMessageQueue
      = new Queue<IMessage>();
    private Dictionary<
      int,
      MessageHandlerData> _messageHandlers
      = new Dictionary<int, MessageHandlerData>();
    private Stream _networkStream = null;
    private Socket _socket = null;
    private SslProtocols _securityProtocol = SslProtocols.None;
    private MemoryStream _accumulationBuffer = null;
    private string _targetHostname = null;
    /// <summary>
    /// Starts true, so Disconnected cannot be raised before a connection has been established.
    /// </summary>
    private bool _getDisconnectedEventCalled = true;
    /// <summary>
    /// Set by Close(true); checked when the send queue drains.
    /// </summary>
    private bool _closeAfterLastWrite = false;
    private MultisizeBufferPool _bufferPool = null;
    private byte[] _readBuffer = null;
    private byte[] _writeBuffer = null;
    private Aes256 _aesObj = null;

    /// <summary>
    /// AES through RijndaelManaged with a 128-bit block, a 256-bit key, CBC and PKCS7, using one
    /// key and IV for both directions. Each call creates a fresh transform, so every message is
    /// chained from the configured IV.
    /// </summary>
    private class Aes256
    {
      private RijndaelManaged _encryptObj = null;
      private MemoryStream _encryptorMemoryStream = null;
      private CryptoStream _encryptorCryptoStream = null;

      private RijndaelManaged _decryptObj = null;
      private MemoryStream _decryptorMemoryStream = null;
      private CryptoStream _decryptorCryptoStream = null;

      public Aes256(byte[] iv, byte[] key)
      {
        _encryptObj = new RijndaelManaged();
        _encryptObj.BlockSize = 128;
        _encryptObj.KeySize = 256;
        _encryptObj.Mode = CipherMode.CBC;
        _encryptObj.Padding = PaddingMode.PKCS7;
        _encryptObj.IV = iv;
        _encryptObj.Key = key;

        _decryptObj = new RijndaelManaged();
        _decryptObj.BlockSize = 128;
        _decryptObj.KeySize = 256;
        _decryptObj.Mode = CipherMode.CBC;
        _decryptObj.Padding = PaddingMode.PKCS7;
        _decryptObj.IV = iv;
        _decryptObj.Key = key;
      }

      /// <summary>
      /// Releases the streams left from the last Encrypt and Decrypt and clears the key material;
      /// errors on the decrypt side are ignored.
      /// </summary>
      public void Dispose()
      {
        if (_encryptorCryptoStream != null)
        {
          _encryptorCryptoStream.Dispose();
        }

        if (_encryptorMemoryStream != null)
        {
          _encryptorMemoryStream.Dispose();
        }

        if (_encryptObj != null)
        {
          _encryptObj.Clear();
        }

        try
        {
          if (_decryptorCryptoStream != null)
          {
            _decryptorCryptoStream.Close();
          }

          if (_decryptorMemoryStream != null)
          {
            _decryptorMemoryStream.Close();
          }

          if (_decryptObj != null)
          {
            _decryptObj.Clear();
          }
        }
        catch (Exception) { }
      }

      /// <summary>
      /// Closing the CryptoStream writes the final padded block; ToArray still returns the contents
      /// after the MemoryStream is closed.
      /// </summary>
      public byte[] Encrypt(byte[] data)
      {
        lock (this)
        {
          ICryptoTransform encryptObj = _encryptObj.CreateEncryptor();

          _encryptorMemoryStream = new MemoryStream();
          _encryptorCryptoStream = new CryptoStream(
            _encryptorMemoryStream,
            encryptObj,
            CryptoStreamMode.Write);

          _encryptorCryptoStream.Write(data, 0, data.Length);

          if (_encryptorCryptoStream != null)
          {
            _encryptorCryptoStream.Close();
          }

          if (_encryptorMemoryStream != null)
          {
            _encryptorMemoryStream.Close();
          }

          return _encryptorMemoryStream.ToArray();
        }
      }

      /// <summary>
      /// The ciphertext is copied into a stream, rewound, and read back through the decrypting
      /// CryptoStream. Plaintext is never longer than its ciphertext, so an array of segment.Count
      /// suffices. The result is trimmed to the count returned.
      /// </summary>
      public byte[] Decrypt(ArraySegment<byte> segment)
      {
        lock (this)
        {
          byte[] decryptedData = null;

          ICryptoTransform decryptObj = _decryptObj.CreateDecryptor();

          _decryptorMemoryStream = new MemoryStream();
          _decryptorCryptoStream = new CryptoStream(
            _decryptorMemoryStream,
            decryptObj,
            CryptoStreamMode.Read);

          _decryptorMemoryStream.Write(
            segment.Array,
            segment.Offset,
            segment.Count);
          _decryptorMemoryStream.Seek(0, SeekOrigin.Begin);

          byte[] data = new byte[segment.Count];
          int decryptedByteCount = _decryptorCryptoStream.Read(
            data,
            0,
            segment.Count);

          decryptedData = new byte[decryptedByteCount];
          for (int i = 0; i < decryptedByteCount; i++)
          {
            decryptedData[i] = data[i];
          }

          if (_decryptorCryptoStream != null)
          {
            _decryptorCryptoStream.Close();
          }

          if (_decryptorMemoryStream != null)
          {
            _decryptorMemoryStream.Close();
          }

          return decryptedData;
        }
      }
    }
  }
}
