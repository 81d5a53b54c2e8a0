/*
 * Holds the result of a check as a numeric code and a message, where code 0 means success.
 */
namespace MovieMaker.OnlineConfigCheckService.DTO
{
    public class CheckResultDto
    {
        public int Code { get; set; }
        public string Message { get; set; }

        public bool IsSuccess { get { return Code == 0; } }
    }
}
