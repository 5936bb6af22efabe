/*
 * Schedules two localized Android local notifications each time the component starts, after
 * cancelling the two that use the same ids. ScheduleNotification picks the title and body text by
 * RALVENIXGameConstants.currentLanguage, keeps them in the static PNS fields, schedules
 * notifications 1 and 2 through Prime31's EtceteraAndroid with the second delay twice the first,
 * and logs each scheduled body through GAHelper.LogEvent.
 */
using UnityEngine;
using Prime31;

public class LocalNotificationManager : MonoBehaviour
{
    public static string PNSLine3 = string.Empty;
    /// <summary>
    /// These start null and hold the texts chosen by the most recent ScheduleNotification call.
    /// </summary>
    public static string PNSHead1, PNSHead2, PNSLine1, PNSLine2;

    void Start()
    {
        // Ids 1 and 2 match the last argument of the two scheduleNotification calls below, so each
        // start reschedules from now instead of adding a second copy.
        EtceteraAndroid.cancelNotification(1);
        EtceteraAndroid.cancelNotification(2);
        ScheduleNotification();
    }

    void ScheduleNotification()
    {
        // Any language code not matched below, including negative ones, falls back to the same
        // English text as code 0.
        if (RALVENIXGameConstants.currentLanguage == 1)
        {
            PNSHead1 = "Va être la styliste !";
            PNSLine1 = "Hey ! Les clients t'ont demandée !";
            PNSHead2 = "Les gagnants sont annoncés !";
            PNSLine2 = "Les gagnants sont déclarés. Es-tu l'élue ?";
        }
        else if (RALVENIXGameConstants.currentLanguage == 0)
        {
            PNSHead1 = "Go be the Stylist!";
            PNSLine1 = "Hey! Clients have been asking for you!";
            PNSHead2 = "Winners announced!";
            PNSLine2 = "The winners are declared. Are you the one?";
        }
        else if (RALVENIXGameConstants.currentLanguage == 5)
        {
            PNSHead1 = "Sei der Stylist!";
            PNSLine1 = "Hallo! Kunden haben nach dir gefragt!";
            PNSHead2 = "Die Gewinner wurde bekannt gegeben!";
            PNSLine2 = "Die Gewinner werden bekannt gegeben! Bist du dabei?";
        }
        else if (RALVENIXGameConstants.currentLanguage == 2)
        {
            PNSHead1 = "Diventa una Stilista!";
            PNSLine1 = "Ehi! Alcuni clienti stanno chiedendo di te!";
            PNSHead2 = "Vincitori annunciati!";
            PNSLine2 = "I vincitori sono stati annunciati. Sei una di loro?";
        }
        else if (RALVENIXGameConstants.currentLanguage == 3)
        {
            PNSHead1 = "¡Ve a ser diseñadora!";
            PNSLine1 = "¡Ey! ¡Los clientes han estado preguntando por ti!";
            PNSHead2 = "¡Ganadores anunciados!";
            PNSLine2 = "Se han declarado los ganadores. ¿Eres uno de ellos?";
        }
        else if (RALVENIXGameConstants.currentLanguage == 4)
        {
            PNSHead1 = "Seja estilista!";
            PNSLine1 = "Ei! Os clientes estão perguntando por você!";
            PNSHead2 = "Vencedores anunciados!";
            PNSLine2 = "Os vencedores foram anunciados! Será que você está entre eles?";
        }
        else if (RALVENIXGameConstants.currentLanguage == 6)
        {
            PNSHead1 = "Jadilah Sang Stylist!";
            PNSLine1 = "Hei! Klien-klien menanyakanmu!";
            PNSHead2 = "Para pemenang diumumkan!";
            PNSLine2 = "Pemenangnya sudah diumumkan. Apakah itu kamu?";
        }
        else
        {
            PNSHead1 = "Go be the Stylist!";
            PNSLine1 = "Hey! Clients have been asking for you!";
            PNSHead2 = "Winners announced!";
            PNSLine2 = "The winners are declared. Are you the one?";
        }
        // The final argument is the id that Start cancels; the second notification's delay is
        // twice this one's.
        EtceteraAndroid.scheduleNotification(86400, "Fashion Stylist", PNSHead1, PNSLine1, "dataForGA1", "small_icon", "large_icon", 1);
        // Logged right after scheduling, so the event records that a notification was queued, not
        // that it was shown.
        GAHelper.LogEvent("Local PNS - Sent", "PNS Line", PNSLine1, 1);

        EtceteraAndroid.scheduleNotification(172800, "Fashion Stylist", PNSHead2, PNSLine2, "dataForGA2", "small_icon", "large_icon", 2);
        GAHelper.LogEvent("Local PNS - Sent", "PNS Line", PNSLine2, 1);
    }
}
