/*
 * Holds the Portuguese message asking for another address when an e-mail cannot be used.
 */
namespace Common.functions
{
    public static class CommonsConstantsBR_RIO
    {
        public const string MESSAGE_RECOVER_PASS_WRONG_USERNAME = "Este e-mail não pode ser usado. Informe outro endereço.";
    }
}
