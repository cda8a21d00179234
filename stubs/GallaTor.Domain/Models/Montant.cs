// Stand-in for the GallaTor.Domain framework: an amount in three parts, HT, TVA and TTC.
namespace GallaTor.Domain.Models;

public class Montant
{
    public Montant()
    {
    }

    public Montant(decimal ht) : this(ht, 0m, ht)
    {
    }

    public Montant(decimal ht, decimal tva, decimal ttc) => (Ht, Tva, Ttc) = (ht, tva, ttc);

    public decimal Ht { get; private set; }

    public decimal Tva { get; private set; }

    public decimal Ttc { get; private set; }

    /// <summary>
    /// Sets TVA = HT × taux and TTC = HT + TVA on this instance.
    /// </summary>
    public void AppliqueTva(decimal taux)
    {
        Tva = Ht * taux;
        Ttc = Ht + Tva;
    }

    public static Montant operator +(Montant a, Montant b) => new(a.Ht + b.Ht, a.Tva + b.Tva, a.Ttc + b.Ttc);

    public static Montant operator -(Montant a, Montant b) => new(a.Ht - b.Ht, a.Tva - b.Tva, a.Ttc - b.Ttc);
}
