namespace Welbeza.Solutions.Facade.CampaignManagerFacade.CampaignManager
{
    /// <summary>
    /// Status of an offer to filter an offer list on; its text is the OFFERSTATUS value, and
    /// null means no status filter.
    /// </summary>
    public class OfferStatus
    {
        private string Status;

        public OfferStatus(string Status)
        {
            this.Status = Status;
        }

        public override string ToString()
        {
            return Status;
        }
    }
}
