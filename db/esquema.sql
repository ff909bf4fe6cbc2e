-- The relations that CrearClase reads through pau_Buscar_Relacion: each field type and the DI API
-- object that it stands for. An unknown type gives no row.
CREATE TABLE Relaciones (
    Tipo text PRIMARY KEY,
    Objeto text NOT NULL
);

CREATE FUNCTION pau_Buscar_Relacion(unTipo text) RETURNS SETOF text AS $$
    SELECT Objeto FROM Relaciones WHERE Tipo = unTipo;
$$ LANGUAGE sql;

INSERT INTO Relaciones (Tipo, Objeto) VALUES
    ('oOrders', 'Documents'),
    ('oInvoices', 'Documents'),
    ('oBusinessPartners', 'BusinessPartners');
