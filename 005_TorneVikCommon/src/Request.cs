/*
 * Base for requests, whose validation defaults to ValidationUtil and can be overridden per
 * subclass.
 */
namespace TorneVik.Common
{
    public abstract class Request : IValidatable
    {
        protected Request() { }
        public virtual ValidationResult IsValid()
        {
            return ValidationUtil.Validate(this);
        }
    }
}
