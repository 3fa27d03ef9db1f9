namespace HRMSApp.Models
{
    /// <summary>
    /// Fields every server answer carries. Messages is shown before Message.
    /// </summary>
    public class CommonResponse
    {
        public bool Result { get; set; }
        public string Message { get; set; }
        public string Messages { get; set; }
    }
}
