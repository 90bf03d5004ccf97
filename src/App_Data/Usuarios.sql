CREATE TABLE Usuarios (
    Id INT PRIMARY KEY,
    nombre NVARCHAR(100),
    edad INT,
    email NVARCHAR(100)
);
